/*
 * Runs the player character's skills and its replies to Spine animation events. HandlerSkill takes
 * a Common.SKILLHERO index and checks a set of busy flags on PlayerView, which differs per skill,
 * and the mana cost. It then sets those flags, effects, sound and a Spine animation, and spends
 * mana. HandleEvent is subscribed in Start, so every named event from the skeleton's animation
 * state lands there. It launches projectiles through playerView.actionSkill, chains melee
 * animations, applies transformation skins, and on "to_idle" clears the flags so the next skill is
 * accepted. Coroutines handle delayed animation switches, the melee teleport and the swap to a new
 * player object on Songoku's first transform.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DragonWarrior2.DataObject;
using Core.Util;
using Core.Util.Entity;
using Core.Model;
using DragonWarrior2;
using Spine.Unity;
using Spine;
using UnityEngine;

public class HandlerPlayer : cfxNotificationIntegratedReceiver
{
    /// <summary>
    /// Copied from playerView.gameView in Start; it holds the shared health, mana, character and
    /// enemy list used by every handler.
    /// </summary>
    private GameView gameView;

    private PlayerView playerView;

    /// <summary>
    /// Filled from GameManager.instance in Start only when still null.
    /// </summary>
    private GameManager _gameManager;

    /// <summary>
    /// dameSkillSpecial1, 2 and 3 are percentages of MaxManaPL used as mana costs. dameSkillSingle
    /// and dameSkillMuti are base costs raised by a factor per transform level inside HandlerSkill.
    /// </summary>
    [Header("DAME SKILLS")]
    [Space(10)]
    public float dameSkillMuti;
    public float dameSkillSingle;
    public float dameSkillSpecial1;
    public float dameSkillSpecial2;
    public float dameSkillMelee;
    public float dameSkillSpecial3;

    private SkeletonGraphic skele;


    /// <summary>
    /// Needs a PlayerView on the same GameObject; events fired before this subscription runs are
    /// not handled.
    /// </summary>
    void Start()
    {
        if (_gameManager == null)
        {
            _gameManager = GameManager.instance;
        }
        playerView = gameObject.GetComponent<PlayerView>();
        gameView = playerView.gameView;
        playerView.skeletonAnimation.state.Event += HandleEvent;
    }

    /// <summary>
    /// Dispatches on the Spine event name; names not listed here do nothing. The local skill is
    /// reassigned from heroSelected.lstSkill in the attack cases.
    /// </summary>
    private void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        Character heroSelected = gameView.character;
        Skill skill = new Skill();

        switch (e.Data.Name)
        {
            // Undoes what the skill paths switched on. It clears every action flag, re-enables the
            // capsule collider that special skills and transforming disable, and puts
            // Time.timeScale back to 1 in case it was changed. It also returns to the looping idle
            // animation 1.
            case "to_idle":
                playerView.camShake.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                playerView.ControllerEff(false, false, false, false);
                gameView.isSkill = false;
                playerView.isAttackMelee = false;
                playerView.isSpecialSkill = false;
                playerView.isNormalSkill = false;
                playerView.eff_TuSkill.SetActive(false);
                gameView.eventAnimator.OnCompleteEff();
                if (playerView.capsulecoll.enabled == false)
                {
                    playerView.capsulecoll.enabled = true;
                }
                if (Time.timeScale != 1f)
                {

                    Time.timeScale = 1f;

                }
                playerView.ControlCollision(false, false, false, false);
                playerView.ChangeAnimation(1, true);

                // isTransform is cleared here only once levelTransform is above 0. On Songoku's
                // level-0 transform, IEInsObj clears it on the new player instead.
                if (playerView.isTransform && playerView.levelTransform > 0)
                {
                    playerView.isTransform = false;
                }
                break;
            // gameView.isSkill stays true until the next "to_idle" event.
            case "tu_skill":
                gameView.isSkill = true;

                break;
            // Fires the first skill's projectile from one unit right of the hand centre, rotated
            // by AngleSkill. Vegeta keeps eff_TuSkill visible here.
            case "attack_1":
                skill = heroSelected.lstSkill[0];
                int angle = playerView.AngleSkill();
                playerView.camShake.ShakeCamera(6, 2);
                Utils.SetActiveObject(playerView.eff_VanNC, false);
                if (gameView.character.id != (int)HeroSelected.Vegeta)
                {
                    playerView.eff_TuSkill.gameObject.SetActive(false);
                }

                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Skill_KidGoku[0]);
                Vector3 pos = playerView.posCenterHand.transform.position;
                Vector3 posStart = new Vector3(pos.x + 1, pos.y, 0);
                playerView.actionSkill.ActionSkillRotation(gameView.character.id, 0, posStart, skill.coreSkill.posEnd, skill.coreSkill.timeDelay, skill.coreSkill.timeDir, skill.coreSkill.countAction, skill.coreSkill.dame, skill.coreSkill.canMove, angle);

                break;
            // Uses the third skill and flattens the hand position's z to 0; "attack_2" below
            // passes the hand position unchanged. Both play skill sound index 3.
            case "attack_3":
                skill = heroSelected.lstSkill[2];
                HandlerSoundSkill(gameView.character.id, 3);
                playerView.eff_HandR.SetActive(true);
                playerView.actionSkill.ActionSkill1(gameView.character.id, 2, new Vector3(playerView.posHandSkill.transform.position.x, playerView.posHandSkill.transform.position.y, 0), skill.coreSkill.posEnd, skill.coreSkill.timeDelay, skill.coreSkill.timeDir, skill.coreSkill.countAction, skill.coreSkill.dame, skill.coreSkill.canMove);
                break;
            case "attack_2":
                skill = heroSelected.lstSkill[1];
                HandlerSoundSkill(gameView.character.id, 3);
                playerView.eff_HandR.SetActive(true);
                playerView.actionSkill.ActionSkill1(gameView.character.id, 1, playerView.posHandSkill.transform.position, skill.coreSkill.posEnd, skill.coreSkill.timeDelay, skill.coreSkill.timeDir, skill.coreSkill.countAction, skill.coreSkill.dame, skill.coreSkill.canMove);
                break;
            // The target x lies 4 units past the right edge of the camera view. For example,
            // camera x 10 with CAMERA_WIDTH 16 gives 10 + 8 + 4 = 22. The y comes from the line
            // through the player and the first enemy at that x. With no enemy it is a random int
            // from -3 to 2, because the int overload of Random.Range excludes its upper bound.
            case "attack_skill_more":
                GameObject enemy_skillMore = gameView.obj_LstEnemy.transform.childCount > 0 ? gameView.obj_LstEnemy.transform.GetChild(0).gameObject : null;
                // img_Vegeta is shown by the Vegeta branch of ATK_DAC_BIET_DONG_BON and hidden
                // again when this event arrives.
                if (gameView.img_Vegeta.gameObject.activeInHierarchy)
                {
                    gameView.img_Vegeta.gameObject.SetActive(false);
                }
                Vector3 posSkillMore;
                float posmore = Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2 + 4;
                if (enemy_skillMore != null)
                {
                    float y_enemy = Utils.GetYInVectorIntoTwoPoint(transform.position, enemy_skillMore.transform.position, posmore);
                    posSkillMore = new Vector2(posmore, y_enemy);
                }
                else
                {
                    posSkillMore = new Vector3(posmore, UnityEngine.Random.Range(-3, 3), 0);
                }
                // Expects playerView.skill to have at least three children: 0 and 2 are hidden and
                // the KiBlastSkill on child 1 is sent to the target and scaled.
                if (playerView.skill != null)
                {
                    playerView.skill.transform.GetChild(0).gameObject.SetActive(false);
                    playerView.skill.transform.GetChild(2).gameObject.SetActive(false);
                    playerView.skill.transform.GetChild(1).GetComponent<KiBlastSkill>().StartMove(posSkillMore);

                    playerView.skill.transform.GetChild(1).GetComponent<KiBlastSkill>().ScaleObject();
                    playerView.camShake.ShakeCamera(20, 2f);
                }
                break;
            // Aims the same way as "attack_skill_more". Heroes other than Vegeta send the
            // KiBlastSkill on child 2 and store the target point on the first enemy. Vegeta
            // instead destroys the charge object gameView.obj_tu and spawns a final effect that
            // lives one second.
            case "attack_4":
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Skill_KidGoku[4]);
                GameObject enemy_scene = gameView.obj_LstEnemy.transform.childCount > 0 ? gameView.obj_LstEnemy.transform.GetChild(0).gameObject : null;
                // img_Goku is turned on by ATK_DAC_BIET for heroes other than Vegeta and turned
                // off here.
                if (gameView.img_Goku.gameObject.activeInHierarchy)
                {
                    gameView.img_Goku.gameObject.SetActive(false);
                }
                Vector3 posAttackSkill;
                float posX = Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2 + 4;
                if (enemy_scene != null)
                {
                    float y_enemy = Utils.GetYInVectorIntoTwoPoint(transform.position, enemy_scene.transform.position, posX);

                    posAttackSkill = new Vector2(posX, y_enemy);
                }
                else
                {
                    posAttackSkill = new Vector3(posX, UnityEngine.Random.Range(-3, 3), 0);
                }
                if (gameView.character.id != (int)HeroSelected.Vegeta)
                {
                    if (playerView.skill != null)
                    {
                        playerView.skill.transform.GetChild(0).gameObject.SetActive(false);
                        if (enemy_scene != null)
                        {

                            enemy_scene.GetComponent<EnemyView>().posSkillSpecialHeroes = posAttackSkill;
                        }
                        playerView.skill.transform.GetChild(2).GetComponent<KiBlastSkill>().StartMove(posAttackSkill);

                    }
                    playerView.camShake.ShakeCamera(4, 2f);
                }
                else
                {
                    playerView.camShake.ShakeCamera(40, 2f);
                    if (gameView.obj_tu != null)
                    {

                        Destroy(gameView.obj_tu.gameObject);
                    }
                    GameObject eff_Final = Instantiate(gameView.actionSkill.lstSkillVegeta[(int)Common.INDEX_SKILL.ATTACK_SKILL_FINAL_TU], playerView.posSkillKi.transform.position, Quaternion.identity);
                    Destroy(eff_Final, 1);


                }

                break;
            // Continues the combo to animation 9 with collision on only if gameView.isHitted is
            // set. Otherwise it drops back to looping animation 0.
            case "change_melee_2":

                if (gameView.isHitted == true)
                {
                    playerView.ControlCollision(false, false, true, true);
                    playerView.ChangeAnimation(9, false);
                }
                else
                {
                    playerView.ChangeAnimation(0, true);
                }
                break;
            // During a special skill it always goes on to animation 10. Otherwise isHitted
            // decides, as in "change_melee_2", and the time scale is reset to 1 on both paths.
            case "change_melee_3":
                if (playerView.isSpecialSkill == false)
                {
                    if (gameView.isHitted == true)
                    {
                        Time.timeScale = 1;
                        playerView.ControlCollision(true, true, true, true);
                        playerView.ChangeAnimation(10, false);
                    }
                    else
                    {
                        Time.timeScale = 1;
                        playerView.ChangeAnimation(0, true);
                    }
                }
                else
                {
                    playerView.ChangeAnimation(10, false);
                    playerView.ControlCollision(true, true, true, true);
                }
                break;
            // Skins follow levelTransform, which HandlerSkill has already incremented. Songoku and
            // Kirin use "ssj_" + (level - 1) only from level 2, so level 3 gives "ssj_2", while
            // Vegeta at level 3 gives "ssj_3". The avatar arrays are indexed by level, so they
            // need at least level + 1 entries.
            case "transform":
                switch (gameView.character.id)
                {
                    case (int)HeroSelected.Songoku:
                    case (int)HeroSelected.Kirin:
                        if (playerView.levelTransform >= 2)
                        {
                            playerView.skeletonAnimation.Skeleton.SetSkin("ssj_" + (playerView.levelTransform - 1));
                        }
                        gameView.gameManager.formInfor.avt_Chars.overrideSprite = gameView.gameManager.formInfor.sprs_Goku[playerView.levelTransform];
                        break;
                    case (int)HeroSelected.Vegeta:
                        playerView.skeletonAnimation.Skeleton.SetSkin("ssj_" + playerView.levelTransform);
                        gameView.gameManager.formInfor.avt_Chars.overrideSprite = gameView.gameManager.formInfor.sprs_Vegeta[playerView.levelTransform];
                        break;
                    case (int)HeroSelected.Bulma:
                        break;
                    case (int)HeroSelected.Krillin:
                        break;
                    default:
                        break;
                }
                _gameManager.SetNameChar(gameView.playerView.levelTransform + 1);


                // These checks run on every transform event: reaching LvChar disables the
                // transform button, level 4 or more unlocks special skill 2, and level 6 or more
                // unlocks the final special.
                if (playerView.levelTransform == ConfigManager.instance.LvChar)
                {
                    _gameManager.btnManager.btn_Transform.SetEnableBtn(false);
                }
                if (playerView.levelTransform >= 4)
                {
                    _gameManager.btnManager.btn_SpecialSkill_2.isActived = true;
                    _gameManager.btnManager.btn_SpecialSkill_2.SetEnableBtn(true);
                }
                if (playerView.levelTransform >= 6)
                {
                    _gameManager.btnManager.btn_SpecialFinal.isActived = true;
                    _gameManager.btnManager.btn_SpecialFinal.SetEnableBtn(true);
                }
                break;
        }
    }

    /// <summary>
    /// index is 1-based into the sound and voice arrays. Songoku's voice source gets pitch 1.2 and
    /// the others 1. Heroes without a case play nothing.
    /// </summary>
    public void HandlerSoundTu(int idHero, int index)
    {
        switch (idHero)
        {
            case (int)HeroSelected.Songoku:
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Tu_KidGoku[index - 1]);
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_Tu[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1.2f;
                break;
            case (int)HeroSelected.Kirin:
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Tu_KidGoku[index - 1]);
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_Tu[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1f;
                break;
            case (int)HeroSelected.Vegeta:
                // Vegeta plays the shared effect clip only below index 6; index 6, used by his
                // transform, plays just the voice.
                if (index < 6)
                {

                    Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Tu_KidGoku[index - 1]);
                }
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_tuVegeta[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1f;
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Same 1-based scheme as HandlerSoundTu, with Vegeta taking voices from voice_vegeta; Krillin
    /// and any other id stay silent.
    /// </summary>
    public void HandlerSoundSkill(int idHero, int index)
    {
        switch (idHero)
        {
            case (int)HeroSelected.Songoku:
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Skill_KidGoku[index - 1]);
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_Skill[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1.2f;
                break;
            case (int)HeroSelected.Kirin:
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Skill_KidGoku[index - 1]);
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_Skill[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1f;
                break;
            case (int)HeroSelected.Vegeta:
                Singleton<ListSound>.Instance.playSound(Singleton<ListSound>.Instance.Skill_KidGoku[index - 1]);
                Singleton<ListVoice>.Instance.playSound(Singleton<ListVoice>.Instance.voice_vegeta[index - 1]);
                Singleton<ListVoice>.Instance.audioSource.pitch = 1f;
                break;
            case (int)HeroSelected.Krillin:
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Thực hiện hành động chuyển form
    /// </summary>
    /// <param name="index"></param>
    public void HandlerSkill(int index)
    {
        // Each case runs only when its own subset of flags shows the player idle. If mana is
        // short, SetNotEnoughMana is called and no state changes. Mana is not deducted while
        // gameManager.isTesting is set.
        Character heroSelected = gameView.character;

        switch (index)
        {
            case (int)Common.SKILLHERO.TU:
                if (!playerView.isTransform && !playerView.isSpecialSkill && !playerView.isAttackMelee && !GameView.instance.isChangeMap)
                {
                    // The cost is a percentage of max mana, times multimana; for example, MaxManaPL
                    // 400 with dameSkillSpecial1 20 and multimana 1 requires 80.
                    if (playerView.gameView.Mana >= playerView.gameView.MaxManaPL * (dameSkillSpecial1 * 0.01f * heroSelected.lstSkill[0].coreSkill.multimana))
                    {
                        // The cost checked above and the amount deducted below both use
                        // lstSkill[0]'s multimana, so they match.
                        Skill skill = heroSelected.lstSkill[0];
                        playerView.isSpecialSkill = true;
                        HandlerSoundTu(gameView.character.id, index);
                        // Looping animation 5 plays until IeDelayChangeAnim switches to animation
                        // 4 one second later.
                        playerView.ChangeAnimation(5, true);
                        if (gameView.character.id != (int)HeroSelected.Vegeta)
                        {

                            playerView.eff_VanNC.SetActive(true);
                        }
                        Utils.SetActiveObject(playerView.eff_HandL, true);
                        Utils.SetActiveObject(playerView.eff_HandR, true);
                        playerView.camShake.ShakeCamera(6, 2);
                        playerView.eff_TuSkill.SetActive(true);
                        playerView.camShake.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        if (!gameView.gameManager.isTesting)
                        {
                            DecreaseMana(playerView.gameView.MaxManaPL * (dameSkillSpecial1 * 0.01f * skill.coreSkill.multimana));
                        }
                        StartCoroutine(IeDelayChangeAnim(1f, 4));
                    }
                    else
                    {
                        _gameManager.SetNotEnoughMana();
                    }
                }

                break;
            case (int)Common.SKILLHERO.ATK_CHUONG:
                if (!playerView.isAttackMelee && !playerView.isTransform && !playerView.isSpecialSkill && !GameView.instance.isChangeMap)
                {
                    // The cost grows by 1.4 per transform level. With dameSkillSingle 10 it is 14
                    // at level 0 and 19.6 at level 1, then multiplied by the skill's multimana.
                    float dame = dameSkillSingle * Mathf.Pow(1.4f, playerView.levelTransform + 1);
                    Skill skill = heroSelected.lstSkill[1];

                    if (playerView.gameView.Mana >= dame * skill.coreSkill.multimana)
                    {
                        // isNormalSkill blocks melee and transforming until "to_idle" clears it.
                        playerView.isNormalSkill = true;
                        playerView.eff_HandL.SetActive(true);
                        playerView.eff_HandR.SetActive(true);
                        if (playerView.camShake.gameObject.transform.GetChild(0).gameObject.activeInHierarchy == false)
                        {

                            playerView.camShake.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        }
                        playerView.ChangeAnimation(6, false);
                        if (!gameView.gameManager.isTesting)
                        {
                            DecreaseMana(dame * skill.coreSkill.multimana);
                        }
                    }
                    else
                    {
                        _gameManager.SetNotEnoughMana();
                    }
                }
                break;
            case (int)Common.SKILLHERO.ATK_NHANH:

                if (!playerView.isAttackMelee && !playerView.isTransform && !playerView.isSpecialSkill && !GameView.instance.isChangeMap)
                {
                    // Grows by 1.3 per level: dameSkillMuti 10 at level 2 gives 10 × 2.197 = 21.97
                    // before multimana.
                    float dame = dameSkillMuti * Mathf.Pow(1.3f, playerView.levelTransform + 1);
                    Skill skill = heroSelected.lstSkill[2];
                    if (playerView.gameView.Mana >= dame * skill.coreSkill.multimana)
                    {
                        playerView.eff_HandL.SetActive(true);
                        playerView.eff_HandR.SetActive(true);
                        playerView.isNormalSkill = true;

                        playerView.ChangeAnimation(7, false);
                        if (!gameView.gameManager.isTesting)
                        {

                            DecreaseMana(dame * skill.coreSkill.multimana);
                        }
                    }
                    else
                    {
                        _gameManager.SetNotEnoughMana();
                    }

                }
                break;
            case (int)Common.SKILLHERO.ATK_DAC_BIET:

                if (!playerView.isSpecialSkill && !playerView.isTransform && !playerView.isAttackMelee && !GameView.instance.isChangeMap)
                {
                    // Unlike the other percentage costs, this one ignores multimana: MaxManaPL 400
                    // with dameSkillSpecial2 25 costs exactly 100.
                    if (playerView.gameView.Mana >= playerView.gameView.MaxManaPL * (dameSkillSpecial2 * 0.01f))
                    {
                        Skill skill = heroSelected.lstSkill[3];
                        playerView.ChangeAnimation(13, true);
                        playerView.eff_HandL.SetActive(true);
                        playerView.eff_HandR.SetActive(true);
                        playerView.isSpecialSkill = true;
                        if (gameView.character.id == (int)HeroSelected.Vegeta)
                        {

                            playerView.eff_TuSkill.SetActive(true);
                        }
                        HandlerSoundTu(gameView.character.id, 5);
                        if (gameView.character.id != (int)HeroSelected.Vegeta)
                        {
                            gameView.img_Goku.gameObject.SetActive(true);
                            StartCoroutine(IEDelayRestartShake(1.0f));
                            _gameManager.PlaySlowMotionEffect(0.4f, 1.5f);
                        }
                        // The collider stays off until the "to_idle" event re-enables it.
                        playerView.capsulecoll.enabled = false;
                        if (!gameView.gameManager.isTesting)
                        {

                            DecreaseMana(playerView.gameView.MaxManaPL * (dameSkillSpecial2 * 0.01f));
                        }
                        // The projectile is launched at once from posSkillKi, and animation 14
                        // follows three seconds later.
                        playerView.actionSkill.ActionSkill1(gameView.character.id, 3, playerView.posSkillKi.transform.position, skill.coreSkill.posEnd, skill.coreSkill.timeDelay, skill.coreSkill.timeDir, skill.coreSkill.countAction, skill.coreSkill.dame, skill.coreSkill.canMove);
                        StartCoroutine(IeDelayChangeAnim(3f, 14));
                    }
                    else
                    {
                        _gameManager.SetNotEnoughMana();
                    }
                }

                break;
            case (int)Common.SKILLHERO.ATK_MELEE:
                // isAttackMelee is set before the delay, so ranged skills are refused while the
                // teleport coroutine runs; IEDelayTeleport clears it at the end.
                if (!playerView.isTransform && !playerView.isSpecialSkill && !playerView.isNormalSkill && !GameView.instance.isChangeMap)
                {
                    playerView.isAttackMelee = true;
                    playerView.ControlCollision(true, true, true, true);
                    // Delay move before collider active
                    StartCoroutine(IEDelayTeleport(0.02f));
                }
                break;
            case (int)Common.SKILLHERO.TRANSFORM:
                // Allowed only below ConfigManager.instance.LvChar. isChangeMap is not checked
                // here because an open tutorial form is closed and isChangeMap reset below.
                if (!playerView.isTransform && !playerView.isSpecialSkill && !playerView.isNormalSkill && !playerView.isAttackMelee && playerView.levelTransform < ConfigManager.instance.LvChar)
                {
                    if (gameView.character.id == (int)HeroSelected.Kirin || gameView.character.id == (int)HeroSelected.Songoku)
                    {
                        HandlerSoundTu(gameView.character.id, 4);

                    }
                    else if (gameView.character.id == (int)HeroSelected.Vegeta)
                    {
                        HandlerSoundTu(gameView.character.id, 6);

                    }
                    playerView.camShake.ShakeCamera(6, 2);
                    gameView.eventAnimator.OnStartEffLoop();
                    playerView.eff_VanNC.SetActive(true);
                    playerView.isTransform = true;
                    playerView.eff_lighting.SetActive(true);
                    playerView.capsulecoll.enabled = false;
                    PlayerPrefs.SetInt("tutorial_trans", 1);
                    if (gameView.gameManager.formTuts.isOpened)
                    {
                        gameView.isChangeMap = false;
                        gameView.gameManager.formTuts.Close();
                    }
                    // On Songoku's first transform the current player object is replaced. IEInsObj
                    // creates the level-1 player 1.5 seconds later and destroys this one, and the
                    // transform button stays disabled until then.
                    if (gameView.character.id == (int)HeroSelected.Songoku && playerView.levelTransform == 0)
                    {
                        GameObject eff_Trans = Instantiate(playerView.actionSkill.eff_transformKid, playerView.posCenterHand.transform.position, Quaternion.identity);
                        StartCoroutine(IEInsObj());
                        Destroy(eff_Trans, 2f);
                        _gameManager.btnManager.btn_Transform.SetEnableBtn(false);
                        _gameManager.btnManager.btn_Transform.isActived = false;
                        _gameManager.posStartPlayer = transform.position;
                    }
                    // Incremented before the stats and flags below, so they see the new level.
                    playerView.levelTransform++;
                    playerView.ChangeAnimation(11, false);
                    // Level 2 fixes both maxima at 400. Every other level doubles MaxHealth and
                    // sets MaxManaPL equal to it, so 400 health at level 3 becomes 800 health and
                    // 800 mana. Both bars are then refilled and announced.
                    if (playerView.levelTransform == 2)
                    {
                        gameView.MaxHealth = 400;
                        gameView.MaxManaPL = 400;
                    }
                    else
                    {
                        gameView.MaxHealth = gameView.MaxHealth * 2;
                        gameView.MaxManaPL = gameView.MaxHealth;
                    }
                    gameView.Health = gameView.MaxHealth;
                    gameView.Mana = gameView.MaxManaPL;
                    
                    sendNotification("changemana");
                    sendNotification("changehealth");
                    // Songoku's level-0 path arrives here with level 1 and swaps the multi-skill
                    // button image; IEInsObj swaps it again on the new player.
                    if (gameView.character.id == (int)HeroSelected.Songoku && playerView.levelTransform == 1)
                    {
                        _gameManager.btnManager.btn_SkillMulti.ChangeImgButton();
                    }

                    if (playerView.levelTransform == ConfigManager.instance.LvChar)
                    {
                        _gameManager.btnManager.btn_Transform.SetEnableBtn(false);
                        _gameManager.btnManager.btn_Transform.isActived = false;
                    }
                }
                break;
            case (int)Common.SKILLHERO.ATK_DAC_BIET_DONG_BON:

                if (!playerView.isSpecialSkill && !playerView.isNormalSkill && !playerView.isAttackMelee && !playerView.isTransform && !GameView.instance.isChangeMap)
                {

                    // Cost is a percentage of MaxManaPL times lstSkill[4]'s multimana. For
                    // example, 400 × 30% × 1 = 120.
                    Skill skill = heroSelected.lstSkill[4];
                    if (playerView.gameView.Mana >= playerView.gameView.MaxManaPL * (dameSkillSpecial3 * 0.01f * skill.coreSkill.multimana))
                    {
                        playerView.camShake.ShakeCamera(4, 2);
                        playerView.isSpecialSkill = true;
                        playerView.eff_HandL.SetActive(true);
                        playerView.eff_HandR.SetActive(true);
                        // Heroes other than Vegeta play animation 15 and spawn lstSkillSongoku[4]
                        // at the hand centre. Vegeta gets slow motion, loses his collider until
                        // "to_idle", fires action skill 4 from posSkillFinal and switches to
                        // animation 15 after 1.5 seconds.
                        if (gameView.character.id != (int)HeroSelected.Vegeta)
                        {
                            playerView.ChangeAnimation(15, true);
                            Instantiate(playerView.actionSkill.lstSkillSongoku[4], playerView.posCenterHand.transform.position, Quaternion.identity);

                            HandlerSoundSkill(gameView.character.id, 5);

                        }
                        else
                        {
                            playerView.eff_TuSkill.SetActive(true);
                            playerView.ChangeAnimation(16, true);
                            HandlerSoundTu(gameView.character.id, 4);
                            _gameManager.PlaySlowMotionEffect(0.4f, 1.5f);
                            gameView.img_Vegeta.gameObject.SetActive(true);
                            playerView.capsulecoll.enabled = false;
                            playerView.actionSkill.ActionSkill1(gameView.character.id, 4, playerView.posSkillFinal.transform.position, skill.coreSkill.posEnd, skill.coreSkill.timeDelay, skill.coreSkill.timeDir, skill.coreSkill.countAction, skill.coreSkill.dame, skill.coreSkill.canMove);
                            StartCoroutine(IeDelayChangeAnim(1.5f, 15));
                        }

                        if (!gameView.gameManager.isTesting)
                        {
                            DecreaseMana(playerView.gameView.MaxManaPL * (dameSkillSpecial3 * 0.01f * skill.coreSkill.multimana));
                        }

                    }
                    else
                    {
                        _gameManager.SetNotEnoughMana();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Uses the static CameraShake.instance rather than playerView.camShake.
    /// </summary>
    private IEnumerator IEDelayRestartShake(float t)
    {
        yield return new WaitForSeconds(t);
        CameraShake.instance.ShakeCamera(10, 0.5f);
    }

    /// <summary>
    /// Runs 1.5 seconds after Songoku's level-0 transform. Lines through gameView.playerView act on
    /// whatever CreatePlayer(1) left there. The playerView field still names this component's
    /// player, whose levelTransform feeds the avatar index and LvChar check before that object is
    /// destroyed. Unity defers Destroy to the end of the frame, so the following lines can still
    /// reach playerView's children.
    /// </summary>
    private IEnumerator IEInsObj()
    {
        yield return new WaitForSeconds(1.5f);//Phan nay de custom thời gian thực hiện
        gameView.CreatePlayer(1);
        gameView.playerView.levelTransform = 1;
        _gameManager.btnManager.btn_SkillMulti.ChangeImgButton();

        gameView.gameManager.formInfor.avt_Chars.overrideSprite = gameView.gameManager.formInfor.sprs_Goku[playerView.levelTransform];

        if (playerView.levelTransform < ConfigManager.instance.LvChar)
        {
            _gameManager.btnManager.btn_Transform.isActived = true;
            _gameManager.btnManager.btn_Transform.SetEnableBtn(true);
        }
        _gameManager.SetNameChar(gameView.playerView.levelTransform + 1);
        Destroy(playerView.gameObject);
        gameView.playerView.isTransform = false;
        gameView.eventAnimator.OnCompleteEff();
        Utils.SetActiveObject(playerView.eff_lighting, false);
    }

    /// <summary>
    /// After t seconds, turns off the shield flag and its effect on gameView.playerView.
    /// </summary>
    private IEnumerator DelayOffShield(float t)
    {
        yield return new WaitForSeconds(t);
        gameView.playerView.isShield = false;
        gameView.playerView.eff_khienbaove.SetActive(false);
    }

    /// <summary>
    /// After t seconds, raises the event animator's sprite to sorting order 3, calls OnStayWhite
    /// and returns to looping animation 0.
    /// </summary>
    private IEnumerator IEDeplayChangEff(float t)
    {
        yield return new WaitForSeconds(t);
        gameView.eventAnimator.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 3;
        gameView.eventAnimator.OnStayWhite();
        playerView.ChangeAnimation(0, true);

    }

    /// <summary>
    /// Jumps next to gameView.vt_Atkmelee, plays a melee animation, then jumps back. Songoku stands
    /// 2 units left of the target and others 1, so a target x of 5 places Songoku at 3. The new
    /// Vector3 drops z to 0.
    /// </summary>
    private IEnumerator IEDelayTeleport(float t)
    {
        yield return new WaitForSeconds(t);
        Vector3 newPos = gameView.vt_Atkmelee;//Lấy ra vị trí hiện tại của ai đó
        playerView.posCurrent = playerView.trans.position;//Lấy ra vị trí trc khi dịch chuyển

        GameObject tele_Start = Instantiate(gameView.actionSkill.eff_Teleport, playerView.trans.position, Quaternion.identity);//Tạo effect dịch chuyển
        Destroy(tele_Start, 0.2f);//huy

        int valueDir = gameView.character.id == (int)HeroSelected.Songoku ? 2 : 1;//Số nhân vs biến số 1 la dir sang phải còn sang trái là -1

        playerView.gameObject.transform.position = new Vector3(newPos.x - valueDir, newPos.y);//Gán vị trí

        // The melee animation id is 8 plus the value picked with equal 50/50 weights.
        int value = gameView.rdScript.RandomTwoSetElement(50, 50);

        playerView.ChangeAnimation(value + 8, false);//Bắt đầu chạy đánh

        yield return new WaitForSeconds(0.65F);//Delay đợi

        GameObject tele_End = Instantiate(gameView.actionSkill.eff_Teleport, playerView.trans.position, Quaternion.identity);

        Destroy(tele_End, 0.2f);
        // The return point is _gameManager.posCurrentPlayer when the saved x is positive,
        // otherwise the position saved before the jump.
        if (playerView.posCurrent.x > 0)
        {
            playerView.trans.position = _gameManager.posCurrentPlayer;
        }
        else
        {
            playerView.trans.position = playerView.posCurrent;
        }

        playerView.isAttackMelee = false;

        playerView.ChangeAnimation(1, true);


    }

    /// <summary>
    /// The switch happens after t seconds whatever the player is doing then; nothing cancels it.
    /// </summary>
    private IEnumerator IeDelayChangeAnim(float t, int idAnim) {
        yield return new WaitForSeconds(t);
        playerView.ChangeAnimation(idAnim, false);
    }

    /// <summary>
    /// Thực hiện hành động chuyển Block Shield
    /// </summary>
    /// <param name="stt"></param>
    public void HandlerBlockStates(int stt)
    {
        if (stt == 0)
        {
            gameView.isBlock = false;
            playerView.ChangeAnimation(0, true);
        }
        else
        {
            gameView.isBlock = true;
            playerView.ChangeAnimation(12, true);
        }
    }

    /// <summary>
    /// Subtracts without clamping; callers check the mana beforehand. The "changemana" notification
    /// lets listeners refresh the mana display.
    /// </summary>
    public void DecreaseMana(float mana)
    {
        playerView.gameView.Mana -= mana;
        sendNotification("changemana");
    }

}
