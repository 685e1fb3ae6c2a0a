/*
 * Program calls Load at start and for its scene and day commands, and Load hands Build to
 * Engine.LoadScene. Build creates objects through the helpers Obj, Eff and Prefab, adds components
 * and sets their fields by hand. It builds the manager object with its views, the camera and
 * screen effects, the HUD, seven skill buttons, sounds, reward and VIP forms, skill prefabs, two
 * heroes and three enemies. Components reach each other through these fields and through the
 * static instances some of them set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using EnergyBarToolkit;
using Core.Util.Entity;
using DragonWarrior2.DataObject;

/// <summary>
/// Builds what the Unity scene would hold, with the values set in its inspector. Art (clips,
/// sprites) is blank placeholders; prefabs are inactive objects.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Loads the scene and runs its first frame (Start) without time passing.
    /// </summary>
    public static void Load()
    {
        Engine.LoadScene(Build);
        Engine.Step(0);
    }

    public static void Build()
    {
        // This one object carries GameView, GameManager, ConfigManager, RandomByWeight,
        // HeadHealthEnemyManager and, added further down, ActionSkill.
        GameObject obj_Manager = Obj("GameManager", null);
        GameView gameView = obj_Manager.AddComponent<GameView>();
        GameManager gameManager = obj_Manager.AddComponent<GameManager>();
        obj_Manager.AddComponent<ConfigManager>();
        gameView.gameManager = gameManager;
        gameView.rdScript = obj_Manager.AddComponent<RandomByWeight>();
        gameView._headHealthEnemyManager = obj_Manager.AddComponent<HeadHealthEnemyManager>();
        gameView._headHealthEnemyManager.count_BossWave2 = 1;
        // FormInfor fills its bars as value over these maxima, e.g. health 150 of 200 gives a fill
        // of 0.75.
        gameView.MaxHealth = 200;
        gameView.MaxManaPL = 200;
        // Four enemy slots; AddEnemy's indexPosFirst and AIStates' random moves index this array,
        // so both must stay below 4.
        gameView.lstPosEnemy = new[] { new Vector3(3, 1), new Vector3(5, 0), new Vector3(4, -1), new Vector3(6, 1) };
        gameManager.posStartPlayer = new Vector3(-6, 0);

        GameObject obj_Camera = Obj("Main Camera", null);
        gameView.cam = obj_Camera.AddComponent<Camera>();
        gameView.camShake = obj_Camera.AddComponent<CameraShake>();
        Eff("eff_Tu", obj_Camera);
        GameObject obj_White = Obj("EventAnimator", null);
        // Hidden until EventAnimator shows it; EventAnimator looks this renderer up on the same
        // object.
        obj_White.AddComponent<SpriteRenderer>().enabled = false;
        gameView.eventAnimator = obj_White.AddComponent<EventAnimator>();
        gameView.img_PanelWhite = Eff("img_PanelWhite", null).AddComponent<Image>();
        gameView.img_Goku = Eff("img_Goku", null).AddComponent<Image>();
        gameView.img_Vegeta = Eff("img_Vegeta", null).AddComponent<Image>();
        gameManager.obj_BrokenGlass = Eff("obj_BrokenGlass", null);
        // Starts inactive, which Status reports as notice=-.
        gameManager.obj_NotEnoughMana = Eff("obj_NotEnoughMana", null);
        Obj("EventSystem", null).AddComponent<EventSystem>();

        FormInfor formInfor = Obj("FormInfor", null).AddComponent<FormInfor>();
        formInfor.img_HealthPL = Obj("img_HealthPL", formInfor.gameObject).AddComponent<Image>();
        formInfor.img_ManaPL = Obj("img_ManaPL", formInfor.gameObject).AddComponent<Image>();
        formInfor.img_ManaEn = Obj("img_ManaEn", formInfor.gameObject).AddComponent<Image>();
        formInfor.avt_Chars = Obj("avt_Chars", formInfor.gameObject).AddComponent<Image>();
        formInfor.txt_Name = Obj("txt_Name", formInfor.gameObject).AddComponent<Text>();
        // Seven placeholders per hero, one per entry of lstName.
        formInfor.sprs_Goku = Art<Sprite>("avt_Goku_", 7);
        formInfor.sprs_Vegeta = Art<Sprite>("avt_Vegeta_", 7);
        formInfor.lstName = new[] { "Form 1", "Form 2", "Form 3", "Form 4", "Form 5", "Form 6", "Form 7" };
        gameManager.formInfor = formInfor;

        // Eight slots so each button sits at its own number, 1 to 7; slot 0 stays null.
        ButtonSkill[] lstButton = new ButtonSkill[8];
        for (int n = 1; n <= 7; n++)
        {
            // A per-iteration copy: a C# for loop shares n, so capturing n would make every
            // listener pass 8.
            int index = n;
            GameObject obj = Obj("btn_Skill" + n, null);
            Button button = obj.AddComponent<Button>();
            // Program's skill command reaches the game by invoking this listener.
            button.onClick.AddListener(() => gameView.OnClickSkill(index));
            obj.AddComponent<Image>();
            lstButton[n] = obj.AddComponent<ButtonSkill>();
            // The second special and the final special unlock with the transform levels.
            lstButton[n].isActived = button.interactable = n != 4 && n != 7;
        }
        // Only the multi button has a swap sprite, which ButtonSkill.ChangeImgButton applies.
        lstButton[3].spr_Change = new Sprite { name = "btn_Multi_Adult" };
        gameManager.btnManager = Obj("ButtonManager", null).AddComponent<ButtonManager>();
        // Buttons 3, 4, 6 and 7 are the ones ButtonManager can reach.
        gameManager.btnManager.btn_SkillMulti = lstButton[3];
        gameManager.btnManager.btn_SpecialSkill_2 = lstButton[4];
        gameManager.btnManager.btn_Transform = lstButton[6];
        gameManager.btnManager.btn_SpecialFinal = lstButton[7];
        gameManager.formTuts = Eff("FormTuts", null).AddComponent<FormTuts>();

        ListSound listSound = Obj("ListSound", null).AddComponent<ListSound>();
        listSound.audioSource = listSound.gameObject.AddComponent<AudioSource>();
        listSound.Tu_KidGoku = Art<AudioClip>("tu_", 6);
        listSound.Skill_KidGoku = Art<AudioClip>("skill_", 5);
        ListVoice listVoice = Obj("ListVoice", null).AddComponent<ListVoice>();
        listVoice.audioSource = listVoice.gameObject.AddComponent<AudioSource>();
        listVoice.voice_Tu = Art<AudioClip>("voice_tu_", 6);
        listVoice.voice_Skill = Art<AudioClip>("voice_skill_", 5);
        listVoice.voice_vegeta = Art<AudioClip>("voice_vegeta_", 5);
        listVoice.voice_tuVegeta = Art<AudioClip>("voice_tuVegeta_", 6);
        gameManager.voiceEnemy = Obj("VoiceEnemy", null).AddComponent<ListSoundEnemy>();
        gameManager.soundEffectEnemy = Obj("SoundEffectEnemy", null).AddComponent<ListSoundEnemy>();
        // Both enemy sound lists get nine clips named after their object, e.g. VoiceEnemy_0 to
        // VoiceEnemy_8.
        foreach (ListSoundEnemy lstSound in new[] { gameManager.voiceEnemy, gameManager.soundEffectEnemy })
        {
            lstSound.audioSource = lstSound.gameObject.AddComponent<AudioSource>();
            lstSound.lstSound = Art<AudioClip>(lstSound.gameObject.name + "_", 9);
        }

        PopupGift popupGift = Eff("PopupGift", null).AddComponent<PopupGift>();
        // The texts are gold, beans and gem, and Status joins them in this order.
        popupGift.lstTextGift = new[] { Obj("txt_Gold", popupGift.gameObject).AddComponent<Text>(), Obj("txt_Beans", popupGift.gameObject).AddComponent<Text>(), Obj("txt_Gem", popupGift.gameObject).AddComponent<Text>() };
        FormVIP formVip = Obj("FormVIP", null).AddComponent<FormVIP>();
        // Each Vip call turns pairs into benefits, e.g. Vip(0, 200, 4, 5, 2, 1) gives three: type
        // 0 worth 200, type 4 worth 5, type 2 worth 1.
        formVip.lst_VipClass = new List<VipClass> { Vip(0, 100, 1, 10), Vip(0, 200, 4, 5, 2, 1), Vip(0, 500, 4, 20) };
        DailyrewardData dailyData = Obj("DailyrewardData", null).AddComponent<DailyrewardData>();
        dailyData.lst = new List<Dailyreward>();
        // Six rewards, so Status shows six reveal digits.
        for (int i = 0; i < 6; i++)
        {
            dailyData.lst.Add(new Dailyreward());
        }
        TimeDaily timeDaily = Obj("TimeDaily", null).AddComponent<TimeDaily>();
        timeDaily.formDaily = Obj("FormDailyReward", null).AddComponent<FormDailyReward>();
        timeDaily.formVip = formVip;
        timeDaily.popupGift = popupGift;
        timeDaily.dailyData = dailyData;
        // 300 seconds, i.e. five minutes, between free videos.
        Obj("CC_Interface", null).AddComponent<CC_Interface>().timeToWatchFree = 300;
        // Added only while LoadSceneManager.current is null, so a reload that still has one does
        // not add a second.
        if (LoadSceneManager.current == null)
        {
            Obj("LoadSceneManager", null).AddComponent<LoadSceneManager>();
        }

        ActionSkill actionSkill = gameView.actionSkill = obj_Manager.AddComponent<ActionSkill>();
        // The chained assignment gives both heroes the very same array of five hit effects.
        actionSkill.lstHit_EnemyByGoku = actionSkill.lstHit_EnemyByVegeta = new[] { Prefab("hit_Normal"), Prefab("hit_Special"), Prefab("hit_Dead"), Prefab("hit_Melee"), Prefab("hit_Skill2") };
        actionSkill.eff_coins = Prefab("eff_Coins");
        actionSkill.eff_Teleport = Prefab("eff_Teleport");
        actionSkill.eff_transformKid = Prefab("eff_TransformKid");
        // The single shot is pooled and carries InforDameSkill, which ActionSkill fills with the
        // skill's damage on each spawn.
        GameObject skill_Single = Projectile("skill_Single", "player_skillsingle", true);
        skill_Single.AddComponent<SkillCollisioControl>().isPooling = true;
        Obj("eff_Ball", skill_Single);
        Obj("eff_Trail", skill_Single);
        // The special itself has no collider; its two ki blast children, told apart by tag, carry
        // the hit areas.
        GameObject skill_Special = Prefab("skill_Special");
        Obj("eff_Charge", skill_Special);
        KiBlast("kiBlast_Final", "player_skillspecial3", skill_Special);
        KiBlast("kiBlast", "player_skillspecial2", skill_Special);
        // No InforDameSkill here, since hasDame is false.
        GameObject skill_Special1 = Projectile("skill_Special1", "player_skillspecial1", false);
        GameObject skill_Multi = Projectile("skill_Multi", "player_skillMuti", true);
        // ActionSkill picks from these by skill index: it keeps 3 and 4 at the hand as specials,
        // and only Vegeta's list has an index 5, matching ATTACK_SKILL_FINAL_TU.
        actionSkill.lstSkillSongoku = new[] { skill_Special1, skill_Single, skill_Multi, skill_Special, Blast("skill_Bomb", "player_skillspecial3") };
        actionSkill.lstSkillVegeta = new[] { skill_Special1, skill_Single, skill_Multi, skill_Special, skill_Special, Blast("skill_FinalTu", "player_skillspecial2") };
        // Hero 1 gets two form prefabs, kid and adult; hero 2 gets one.
        gameView.lstCharacter = new List<Character>
        {
            Hero(1, Player("Songoku_Kid", false), Player("Songoku", false)),
            Hero(2, Player("Vegeta", true)),
        };

        gameView.obj_LstEnemy = Obj("LstEnemy", null);
        // All enemies share this one damage text prefab.
        GameObject txt_Dame = Prefab("txt_Dame");
        txt_Dame.AddComponent<Text>();
        // Enemy 3 is wave 1, slot 0, 100 health and one skill of 5; enemy 14 joins wave 1 at slot
        // 2 with three skills; enemy 15 waits for wave 2 at slot 1.
        AddEnemy(gameView.obj_LstEnemy, txt_Dame, 3, 1, 0, 100, 5);
        AddEnemy(gameView.obj_LstEnemy, txt_Dame, 14, 1, 2, 150, 6, 8, 10);
        AddEnemy(gameView.obj_LstEnemy, txt_Dame, 15, 2, 1, 200, 8, 12);
    }

    private static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform);
        }
        // Set after parenting and in world space as the parent's position plus the offset, e.g.
        // (1, 0) puts a hand point one unit right of its player.
        obj.transform.position = (parent == null ? new Vector3() : parent.transform.position) + new Vector3(x, y);
        return obj;
    }

    private static GameObject Eff(string name, GameObject parent)
    {
        GameObject obj = Obj(name, parent);
        // Starts inactive and is otherwise the same as Obj.
        obj.SetActive(false);
        return obj;
    }

    private static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Unlike Eff, it has no parent and always sits at the origin, but it takes a tag.
        GameObject obj = Obj(name, null, 0, 0, tag);
        obj.SetActive(false);
        return obj;
    }

    private static T[] Art<T>(string name, int count) where T : Object, new()
    {
        T[] lst = new T[count];
        for (int i = 0; i < count; i++)
        {
            // Named placeholders, e.g. Art<Sprite>("avt_Goku_", 7) gives avt_Goku_0 to avt_Goku_6.
            lst[i] = new T { name = name + i };
        }
        return lst;
    }

    private static GameObject Projectile(string name, string tag, bool hasDame)
    {
        GameObject obj = Prefab(name, tag);
        // Every projectile hits within a radius of 1.5.
        obj.AddComponent<CapsuleCollider2D>().radius = 1.5f;
        if (hasDame)
        {
            obj.AddComponent<InforDameSkill>();
        }
        return obj;
    }

    // Reaches every enemy on screen.
    private static GameObject Blast(string name, string tag)
    {
        GameObject obj = Prefab(name, tag);
        // A radius of 30 spans well past the 16-unit camera width.
        obj.AddComponent<CapsuleCollider2D>().radius = 30;
        return obj;
    }

    private static void KiBlast(string name, string tag, GameObject parent)
    {
        // Uses Obj, not Eff, so the blast stays active under its inactive parent.
        GameObject obj = Obj(name, parent, 0, 0, tag);
        obj.AddComponent<CapsuleCollider2D>().radius = 1;
        obj.AddComponent<KiBlastSkill>();
    }

    private static GameObject Player(string name, bool isVegeta)
    {
        GameObject obj = Prefab(name, "Player");
        // Maps each animation name to the event names listed for it; only Vegeta's attack_5 adds
        // attack_skill_more.
        obj.AddComponent<SkeletonAnimation>().keyedEvents = new Dictionary<string, string[]>
        {
            { "tu_skill_1", new[] { "tu_skill" } },
            { "tu_skill_2", new[] { "tu_skill" } },
            { "tu_skill_3", new[] { "tu_skill" } },
            { "attack_1", new[] { "attack_1", "to_idle" } },
            { "attack_2", new[] { "attack_2", "to_idle" } },
            { "attack_3", new[] { "attack_3", "to_idle" } },
            { "attack_4", new[] { "attack_4", "to_idle" } },
            { "attack_5", isVegeta ? new[] { "attack_skill_more", "to_idle" } : new[] { "to_idle" } },
            { "melee_1", new[] { "change_melee_2" } },
            { "melee_2", new[] { "change_melee_3" } },
            { "melee_3", new[] { "to_idle" } },
            { "transform", new[] { "transform", "to_idle" } },
        };
        obj.AddComponent<CapsuleCollider2D>();
        PlayerView playerView = obj.AddComponent<PlayerView>();
        HandlerPlayer handlerPlayer = obj.AddComponent<HandlerPlayer>();
        // Every hero gets the same damages, since nothing here depends on isVegeta.
        handlerPlayer.dameSkillMuti = 8;
        handlerPlayer.dameSkillSingle = 10;
        handlerPlayer.dameSkillSpecial1 = 20;
        handlerPlayer.dameSkillSpecial2 = 30;
        handlerPlayer.dameSkillMelee = 5;
        handlerPlayer.dameSkillSpecial3 = 40;
        playerView.posCenterHand = Obj("posCenterHand", obj, 1, 0);
        playerView.posHandSkill = Obj("posHandSkill", obj, 1, 0);
        playerView.posSkillKi = Obj("posSkillKi", obj, 1, 0);
        playerView.posSkillFinal = Obj("posSkillFinal", obj, 1, 0);
        playerView.eff_TuSkill = Eff("eff_TuSkill", obj);
        playerView.eff_VanNC = Eff("eff_VanNC", obj);
        playerView.eff_HandL = Eff("eff_HandL", obj);
        playerView.eff_HandR = Eff("eff_HandR", obj);
        playerView.eff_lighting = Eff("eff_lighting", obj);
        playerView.eff_khienbaove = Eff("eff_khienbaove", obj);
        // Four melee hit boxes, 1.5 units ahead and tagged player_atkMelee, all starting disabled.
        playerView.lstCollMelee = new CapsuleCollider2D[4];
        for (int i = 0; i < 4; i++)
        {
            playerView.lstCollMelee[i] = Obj("collMelee" + i, obj, 1.5f, 0, "player_atkMelee").AddComponent<CapsuleCollider2D>();
            playerView.lstCollMelee[i].enabled = false;
        }
        return obj;
    }

    private static Character Hero(int id, params GameObject[] lstPrefab)
    {
        List<Skill> lstSkill = new List<Skill>();
        // Blast, single, multi (three), special, final special.
        foreach (float[] value in new[] { new float[] { 0, 1, 1 }, new float[] { 30, 1, 1 }, new float[] { 10, 3, 1 }, new float[] { 0, 1, 0 }, new float[] { 0, 1, 0 } })
        {
            // Each triple is damage, count and moving flag, e.g. { 10, 3, 1 } gives damage 10,
            // three shots, moving; all share a 0.1 s gap, a 0.6 s flight and the end point (12,
            // 0).
            lstSkill.Add(new Skill { coreSkill = new CoreSkill { dame = value[0], countAction = (int)value[1], canMove = value[2] == 1, timeDelay = 0.1f, timeDir = 0.6f, posEnd = new Vector3(12, 0) } });
        }
        // Copies the params array into a new list.
        return new Character { id = id, lstSkill = lstSkill, lstPrefab = new List<GameObject>(lstPrefab) };
    }

    // Pairs of benefit type and value.
    private static VipClass Vip(params int[] values)
    {
        VipClass vipClass = new VipClass();
        // Values must come in pairs; an odd count reads past the end and throws.
        for (int i = 0; i < values.Length; i += 2)
        {
            vipClass.lstBenefits.Add(new VipBenefit { typeBenefit = values[i], valueGift = values[i + 1] });
        }
        return vipClass;
    }

    // Waits off screen on the right; wave 1 walks in at the start, later waves when theirs comes.
    private static void AddEnemy(GameObject parent, GameObject txt_Dame, int id, int wave, int indexPosFirst, float heath, params float[] lstDame)
    {
        // Sixteen units right of LstEnemy, off screen.
        GameObject obj = Obj("enemy_" + id, parent, 16, 0, "Enemy");
        obj.AddComponent<SkeletonAnimation>();
        // The hit box starts off.
        obj.AddComponent<CapsuleCollider2D>().enabled = false;
        EnemyView enemyView = obj.AddComponent<EnemyView>();
        enemyView.handlerEnemy = obj.AddComponent<HandlerEnemy>();
        enemyView.aiStates = obj.AddComponent<AIStates>();
        enemyView.txtrenderUGUI = obj.AddComponent<TextRenderUGUI>();
        enemyView.txtrenderUGUI.obj_TextDame = txt_Dame;
        enemyView.obj_Health = Obj("bar_Health", obj, 0, 1);
        enemyView.obj_Health.AddComponent<EnergyBar>().valueCurrent = 100;
        enemyView.pointtxtdameTrans = Obj("pointTxtDame", obj, 0, 1.5f).transform;
        enemyView.eff_Hand_L = Eff("eff_Hand_L", obj);
        enemyView.eff_Hand_R = Eff("eff_Hand_R", obj);
        enemyView.ID = id;
        enemyView.Wave = wave;
        enemyView.indexPosFirst = indexPosFirst;
        // Both start at the given health; Status prints heath.
        enemyView.heath = enemyView.healthDefault = heath;
        enemyView.canMove = 1;
        enemyView.normalRate = 1;
        // AIStates attacks every 2.5 seconds counted during the enemy's own wave.
        enemyView.attackRate = 2.5f;
        // The first move comes once the walk-in is over.
        enemyView.nextMove = 3.5f;
        // The three skill chances add up to 100.
        enemyView.PercentSkill1 = 50;
        enemyView.PercentSkill2 = 30;
        enemyView.PercentSkill3 = 20;
        foreach (float dame in lstDame)
        {
            // One skill per damage value, each with a 0.5 s delay.
            enemyView.enemy.lstSkill.Add(new Skill { coreSkill = new CoreSkill { dame = dame, timeDelay = 0.5f } });
        }
    }
}
