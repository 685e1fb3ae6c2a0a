/*
 * Drives one enemy in battle. It moves between enemy slots held by GameView and lets its AIStates
 * start moves and attacks each frame while a match runs. Collisions with tagged player attacks
 * work out a damage amount and pass it to TakeDamage. TakeDamage lowers both this enemy's health
 * and the shared GameView.HealthEnemy pool, plays effects and sounds, and then advances the wave,
 * ends the match, or removes the enemy. Clicks on the enemy ask GameView to run skill 5 at its
 * position. SetAttack picks a skill by weight for HandlerEnemy, and ChangeAnimation maps state ids
 * to Spine animation names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using EnergyBarToolkit;
using DragonWarrior2;

public class EnemyView : cfxNotificationIntegratedReceiver
{
    private string nameAnimation;
    private RandomByWeight randombyWeight;
    [HideInInspector]
    public Enemy enemy = new Enemy ();
    public GameObject obj_Health;

    public EnergyBar energyBar;

    [Header ("CLASS LOCAL")]
    [Space (10)]
    public SkeletonAnimation skeleton;

    [HideInInspector]
    public GameView gameView;
    public HandlerEnemy handlerEnemy;
    public AIStates aiStates;
    public Transform pointtxtdameTrans;
    public TextRenderUGUI txtrenderUGUI;

    [HideInInspector]
    public CameraShake camShake;

    [HideInInspector]
    public Transform trans;
    private GameManager gameManager;
    [HideInInspector]
    private CapsuleCollider2D _coll;

    [Header ("POS BONE SKILL / EFFECT")]
    [Space (10)]

    public GameObject posCenterHand;
    public GameObject posHandSkill;

    public GameObject eff_Hand_L;
    public GameObject eff_Hand_R;
    public GameObject eff_skill_boss;

    public Transform pos_Pet;
    public GameObject pet;

    [Header ("VARIABLES DATA")]
    [Space (10)]

    public int ID;
    public int indexInList;

    public float normalRate;
    public float attackRate;
    public float heath;
    public float healthDefault;
    public float Mana;
    public float TimetoChange = 0.09f;
    public float nextMove = 0.5f;
    public string percentSkill;

    public string Dame;
    public int canMove;
    public int Wave;
    public int indexPosFirst;
    public int PercentSkill1;
    public int PercentSkill2;
    public int PercentSkill3;

    [Header ("STATES")]
    [Space (10)]

    public bool isMoving;
    public bool isAttack;
    public bool isSkill;
    public bool isHitSpecial;
    public bool isUseSkillSpecial;
    public bool isChange;
    public bool isMoveTarget;

    /// <summary>
    /// ChangeAnimation indexes this table with idAnim, so valid ids run from 0 to 7. Ids 0 and 1
    /// both play "idle" unless the enemy's ID swaps them below.
    /// </summary>
    private readonly string[] lstStrAnim =
    {
        "idle",
"idle", //IDLE_1
		"move_up", //UP
		"move_down", //DOWN
		"skill_1", //SKILL_1
		"tu_skill_3", //SKILL_3
		"skill_2", //SKILL_2
		"skill_3",
    };

    private float timeStun = -1;

    [Header ("VALUE USES")]
    [Space (10)]

    public int indexPosChange;
    [HideInInspector]
    public int indexPos;
    private float dame;
    public float actionTime;

    [HideInInspector]
    public Vector3 posSkillSpecialHeroes;
    private ContactPoint2D[] contacts = new ContactPoint2D[2];
    /// <summary>
    /// Earliest Time.time at which the next click on this enemy is accepted. Each accepted click
    /// pushes it timeRateClick seconds ahead.
    /// </summary>
    private float timedelay;
    private bool isAddedCoin;
    private float timeRateClick = 0.5f;
    private GameObject[] lstEffHit;
    private ConfigManager configManager;
    /// <summary>
    /// The scene needs an object named GameManager that carries GameView. Otherwise the lookup here
    /// throws a NullReferenceException, and camShake and gameView stay unset.
    /// </summary>
    void Awake ()
    {
        skeleton = GetComponent<SkeletonAnimation> ();
        gameView = GameObject.Find ("GameManager").GetComponent<GameView> ();
        _coll = GetComponent<CapsuleCollider2D> ();
        camShake = gameView.camShake;

    }
    /// <summary>
    /// Caches the singletons only when they are still unset, so calling this again is cheap.
    /// </summary>
    void GetManager(){
        if (gameManager==null) {
            gameManager = GameManager.instance;
        }
        if (configManager==null) {
            configManager = ConfigManager.instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
        GetManager();
        randombyWeight = gameView.gameObject.GetComponent<RandomByWeight> ();
        trans = transform;
        if (obj_Health != null)
        {
            energyBar = obj_Health.GetComponent<EnergyBar> ();
        }
        // Chooses the hit-effect set that matches the selected hero.
        switch (ConfigManager.instance.IndexHero)
        {
            case (int)HeroSelected.Songoku:
                lstEffHit = gameView.actionSkill.lstHit_EnemyByGoku;
                break;
            case (int)HeroSelected.Vegeta:
                lstEffHit = gameView.actionSkill.lstHit_EnemyByVegeta;
                break;
        }

        // Only wave-1 enemies enable their collider and walk to their first slot here.
        if (Wave == 1)
        {
            MoveStart ();
        }
    }
    private void MoveStart ()
    {
        _coll.enabled = true;
        if (Wave == 1)
        {
            StartCoroutine ( gameManager.MoveObjectTodir (gameObject, gameView.lstPosEnemy[indexPosFirst], 2, 1));
        }
    }

    /// <summary>
    /// Tweens linearly to slot i at constant speed. The duration is distance times TimetoChange, so
    /// with the default 0.09 a 5-unit move takes 0.45 s. nextMove becomes that duration plus
    /// normalRate, and isMoving stays true until the tween completes.
    /// </summary>
    public void Move (int i)
    {
        nextMove = 0;
        isMoving = true;
        float distance = Vector3.Distance (transform.position, gameView.lstPosEnemy[i]);
        nextMove = distance * TimetoChange + normalRate;

        transform.DOMove (gameView.lstPosEnemy[i], distance * TimetoChange).SetEase (Ease.Linear).OnComplete (delegate
            {

                isMoving = false;
            });

    }

    public void ActiveEffHand (bool isActive)
    {
        eff_Hand_L.SetActive (isActive);
        eff_Hand_R.SetActive (isActive);
    }

    // Update is called once per frame
    void Update ()
    {
        // AI runs only while a match is under way, not ended and not mid map change, and while
        // this enemy is neither staggered by a special hit nor using its own special. Movement
        // also needs canMove equal to 1, and attacks start only when no skill is running.
        if (gameManager.isStartGaming && !gameManager.isEndGame && !gameView.isChangeMap&&!isHitSpecial&&!isUseSkillSpecial)
        {

            if (canMove == 1)
            {
                aiStates.InitMove ();

            }

            if ( !isSkill)
            {
                aiStates.InitAttack ();
            }
        }

        // Mouse-up path: the 3D raycast is masked with 1<<2 to layer 2, Unity's built-in Ignore
        // Raycast layer. A hit tagged Enemy requests skill 5 toward this enemy's position.
        if (Input.GetMouseButtonUp (0)&& !IsPointerOverUIObject())
        {
            RaycastHit hit;

            Ray ray = gameView.cam.ScreenPointToRay (Input.mousePosition);

            if (Physics.Raycast (ray, out hit, Mathf.Infinity,1<<2))
            {
                if (hit.collider.gameObject.tag != "moveZone")
                {
                    if (hit.collider.gameObject.tag == "Enemy")
                    {

                        // Clicks closer together than timeRateClick, 0.5 s by default, are
                        // dropped.
                        if (Time.time >= timedelay)
                        {
                            timedelay = Time.time + timeRateClick;
                            gameView.OnClickSkill (5);
                            gameView.vt_Atkmelee = transform.position;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unity calls this when the pointer presses on this object's collider. It makes the same
    /// rate-limited skill-5 request as the mouse-up path and is skipped when the pointer is over
    /// UI.
    /// </summary>
    void OnMouseDown()
    {
        if (!IsPointerOverUIObject ()) {
        if (Time.time >= timedelay)
        {
            timedelay = Time.time + timeRateClick;
            gameView.OnClickSkill(5);
            gameView.vt_Atkmelee = transform.position;
        }
        }
    }
    /// <summary>
    /// Returns true when any EventSystem raycaster reports something under the current mouse
    /// position, so taps on UI are not treated as enemy clicks.
    /// </summary>
    private bool IsPointerOverUIObject() {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
    /// <summary>
    /// Damage is ignored once the game has ended, during a map change, or when this enemy's health
    /// is already zero. Outside test mode the amount is capped at the remaining health. It is then
    /// taken from both the wave pool and this enemy.
    /// </summary>
    public void TakeDamage (float dame, Vector2 point, bool isSpecial, bool isAtkMelee, bool is_Skill2)
    {
        if (!gameView.gameManager.isEndGame && !gameView.isChangeMap && heath > 0)
        {

            GameObject obj = null;
            if (!gameView.gameManager.isTesting) {
                // Example: heath 30 and dame 50 give dame 30, the pool falls from 100 to 70, and
                // heath ends at 0.
                if (dame >= heath) {
                    dame = heath;
                }
                if (gameView.HealthEnemy > 0) {
                    gameView.HealthEnemy -= dame;
                }
                // A pool under 1 snaps to 0 and also zeroes this enemy's health, so the hit that
                // empties the pool kills the enemy.
                if (gameView.HealthEnemy < 0 || gameView.HealthEnemy < 1) {
                    gameView.HealthEnemy = 0;
                    heath = 0;
                }

                // After the zeroing above, this drives heath negative; the clamp below restores it
                // to 0.
                heath -= dame;
            }
            // The bar shows a percentage: heath 45 of healthDefault 150 gives 30.
            energyBar.valueCurrent = (int)((heath / healthDefault) * 100);
            // The floating number is the real damage scaled by a random 180 to 199, because int
            // Random.Range excludes its upper bound. For example, 10 damage shows as 1800 to 1990.
            int scaleShown=UnityEngine.Random.Range(180, 200);
            txtrenderUGUI.InstanceObject((int)(dame*scaleShown),pointtxtdameTrans);

            gameView.CountCombo++;
            if (heath < 0)
            {
                heath = 0;
            }
            // On the final wave, an empty pool ends the match with a shake, slow motion and
            // cleared enemy mana. Otherwise a special hit starts the animator effect, and adds
            // slow motion once the pool is under half its maximum.
            if (gameView.WaveCurrent == gameView.MaxWave)
            {
                if (gameView.HealthEnemy == 0)
                {
                   gameView.gameManager.voiceEnemy.PlaySound(1);
                    camShake.ShakeCamera (6, 0.5f);
                    gameManager.PlaySlowMotionEffect ( 0.4f, 1.25f);
                    gameView.ManaEnemy = 0;
                    gameManager.formInfor.img_ManaEn.fillAmount = 0;
                    GameManager.instance.BrokenGlass ();
                    gameManager.isEndGame = true;
                    gameManager.SetEndgame ();

                }
                else
                {
                    if (isSpecial) {
                        gameView.eventAnimator.OnStartEff ();

                        if (gameView.HealthEnemy < gameView.MaxHealthEnemy / 2) {

                            gameManager.PlaySlowMotionEffect (  0.3f, 1.25f);

                        }
                    }

                }
            }
            else
            {
                // On earlier waves, an emptied pool advances the wave. Count_BossInWave loads the
                // wave-2 count when the new wave is 2 and the wave-3 count otherwise. nextNormal
                // is set so that the death branch skips its boss bookkeeping.
                if (gameView.HealthEnemy <= 0)
                {
                              gameView.gameManager.voiceEnemy.PlaySound(1);
                    gameView.WaveCurrent++;
                    gameView.Count_BossInWave = gameView.WaveCurrent == 2 ? gameView._headHealthEnemyManager.count_BossWave2 : gameView._headHealthEnemyManager.count_BossWave3;
                    isChange = true;
                    gameView.nextNormal = true;
                    gameView.NextWave (gameView.WaveCurrent);
                }
            }

            // Death path: the collider goes so no further hits register, and a death effect and
            // coins spawn at the hit point. Enemy 19 also removes its pet. The boss counter then
            // drops, end-of-game conditions are checked, and the enemy object is destroyed.
            if (heath == 0)
            {
                Destroy (GetComponent<CapsuleCollider2D> ());
                gameView.gameManager.soundEffectEnemy.PlaySound (4);
                gameView.gameManager.voiceEnemy.PlaySound(4);
				GetComponent<CapsuleCollider2D>().enabled = false;
                // lstEffHit is set only for Songoku and Vegeta. Index 2 is the death effect, 1 the
                // special hit, 3 melee, 0 a normal hit and 4 a skill-2 hit.
                obj = Instantiate (lstEffHit[2], point, Quaternion.identity);
                gameManager.InstanceCoins (gameView.actionSkill.eff_coins, point, 0.5f, 1.5f);
                switch (ID)
                {
                    case 19:
                        Destroy (pet.gameObject);
                        break;
                    default:
                        break;
                }

                gameView.soBoss -= 1;
                // The boss count and wave-exception checking are skipped when a new wave was just
                // started above.
                if (!gameView.nextNormal) {
                    gameView.Count_BossInWave-=1;
                    gameView.CheckNextWaveException ();
                }
                gameView.CheckEndGameException ();
                Destroy (gameObject);

            }
            else
            {
                // Survivors get a pooled hit effect and sounds. A special hit also shakes the
                // camera, and a skill-2 hit plays its effect at the enemy's position instead of
                // the contact point.
                if (isSpecial)
                {
                    obj=lstEffHit[1].Spawn(point);
                    camShake.ShakeCamera (6, 0.5f);
                   gameView.gameManager.soundEffectEnemy.PlaySound (6);
                   gameView.gameManager.voiceEnemy.PlaySound(3);
                }
                else if (isAtkMelee)
                {
                    obj=lstEffHit[3].Spawn(point);
                  gameView.gameManager.soundEffectEnemy.PlaySound (8);
                  gameView.gameManager.voiceEnemy.PlaySound(3);
                }
                else
                {
                    if (!is_Skill2)
                        obj=lstEffHit[0].Spawn(point);
                    else
                        obj=lstEffHit[4].Spawn(transform.position);

                   gameView.gameManager.soundEffectEnemy.PlaySound (5);
                   gameView.gameManager.voiceEnemy.PlaySound(3);

                }
            }
        }
    }

    IEnumerator IEDestroyEffHit (GameObject a)
    {
        yield return new WaitForSeconds (1f);
        if (gameObject != null)
        {
            a.Recycle ();
        }
    }

    /// <summary>
    /// The skill count decides the pick: one skill gives index 0, and two or three use a weighted
    /// random choice with the PercentSkill weights. Any other count leaves index 0.
    /// </summary>
    public void SetAttack ()
    {
        int lstSkillCount = enemy.lstSkill.Count;
        int indexSetElement = 0;
        switch (lstSkillCount)
        {
            case 1:
                indexSetElement = 0;
                break;
            case 2:
                indexSetElement = randombyWeight.RandomTwoSetElement (PercentSkill1, PercentSkill2);
                break;
            case 3:
                indexSetElement = randombyWeight.RandomThreeSetElement (PercentSkill1, PercentSkill2, PercentSkill3);
                break;
        }
        handlerEnemy.HandlerSkill (indexSetElement);
    }

    /// <summary>
    /// Plays the animation on Spine track 0, replacing whatever is on that track. Enemies 14 and 15
    /// play idle_2 for id 1 and tu_skill_4 for id 5.
    /// </summary>
    public void ChangeAnimation (int idAnim, bool isLoop)
    {
        nameAnimation = lstStrAnim [idAnim];
        if (ID == 14 || ID == 15)
        {
            if (idAnim == 1)
            {
                nameAnimation = "idle_2";
            }
			if (idAnim == 5) {
				nameAnimation = "tu_skill_4";
			}
        }
        skeleton.state.SetAnimation (0, nameAnimation, isLoop);
    }

    /// <summary>
    /// Flat-damage tags take their amount from InforDameSkill, truncated to an integer. Special and
    /// melee tags use a percentage of gameView.MaxManaPL: a dameSkillSpecial1 of 25 with MaxManaPL
    /// 400 deals 100.
    /// </summary>
    void OnCollisionEnter2D (Collision2D coll)
    {
        switch (coll.gameObject.tag)
        {
            case "player_skillMuti":		
                InforDameSkill _inforSkill = coll.collider.GetComponent<InforDameSkill> ();

                if (_inforSkill != null)
                {
                    dame = _inforSkill.damage;
                }
			// For Vegeta, the multi-hit projectile returns to its pool on contact, before the
			// damage is applied.
			if (configManager.IndexHero == (int)HeroSelected.Vegeta) {
				ObjectPoolExtensions.Recycle (coll.gameObject);
			}
                TakeDamage ((int)dame ,coll.contacts[0].point, false, false, false);
                break;
            case "player_skillsingle":
                InforDameSkill _inforSkill2 = coll.collider.GetComponent<InforDameSkill> ();
                if (_inforSkill2 != null)
                {
                    dame = _inforSkill2.damage;

                }
                else
                {
                    // A single-target skill without its own InforDameSkill reads the one on its
                    // parent.
                    InforDameSkill _inforSkill3 = coll.transform.parent.GetComponent<InforDameSkill> ();
                    dame = _inforSkill3.damage;
                }
                TakeDamage ((int)dame ,coll.contacts[0].point, false, false, true);

                // A pooled single-target skill has its second child hidden before recycling, so it
                // needs at least two children. A non-pooled one is destroyed.
                if (coll.gameObject.GetComponent<SkillCollisioControl> () != null)
                {
                    if (coll.gameObject.GetComponent<SkillCollisioControl> ().isPooling)
                        {
                        coll.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        
							ObjectPoolExtensions.Recycle (coll.gameObject);
                        }
                        else
                        {

                            Destroy (coll.gameObject);
                        }
                    }
                    break;
            case "player_skillspecial1":
                dame = gameView.playerView.handlerPlayer.dameSkillSpecial1 * 0.01f;
                TakeDamage (gameView.MaxManaPL * dame ,coll.contacts[0].point, true, false, false);
                break;
            case "player_skillspecial2":
                dame = gameView.playerView.handlerPlayer.dameSkillSpecial2 * 0.01f;
                TakeDamage (gameView.MaxManaPL * dame ,coll.contacts[0].point, true, false, false);
                if (configManager.IndexHero == (int)HeroSelected.Songoku) {
                    camShake.ShakeCamera (6, 0.5f);
                }
			// Starts the stagger sequence 0.1 s later and passes the skill object so it can be
			// removed at the end.
			StartCoroutine ( IEHitKiblastSkill (0.1f,coll.gameObject));

                break;
		case "player_skillspecial3":
			
			dame = gameView.playerView.handlerPlayer.dameSkillSpecial3 * 0.01f;
			if (configManager.IndexHero == (int)HeroSelected.Songoku) {
				Destroy (coll.gameObject);
			}
			// This hit is placed at the enemy's own position, because for Songoku the skill object
			// may already have been destroyed.
			TakeDamage (gameView.MaxManaPL * dame, transform.position, true, false, false);

			 timeStun = 2;
			break;
            case "player_atkMelee":
                // Flags GameView that the melee attack connected before the damage is applied.
                gameView.isHitted = true;
                dame = gameView.playerView.handlerPlayer.dameSkillMelee * 0.01f;
                TakeDamage (gameView.MaxManaPL * dame ,coll.contacts[0].point, false, true, false);
                break;
        }
    }
	 /// <summary>
	 /// Staggers the enemy for 2.25 s after the delay. isHitSpecial pauses its AI, the white panel
	 /// shows for 0.95 s, the enemy slides 0.5 units right over 0.4 s, and slow motion starts 0.25
	 /// s in. Afterwards, for heroes other than Vegeta, the skill object is destroyed, or its
	 /// parent when it is nested.
	 /// </summary>
	 IEnumerator IEHitKiblastSkill(float t,GameObject obj)
	{
		yield return new WaitForSeconds (t);
		isHitSpecial = true;
		gameView.img_PanelWhite.gameObject.SetActive (true);
		timeStun = 2f;
		transform.DOMove (new Vector2 (transform.position.x + 0.5f, transform.position.y), 0.4f, false).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.25f);
		gameManager.PlaySlowMotionEffect ( 0.3f, 1.25f);
		yield return new WaitForSeconds (0.7f);
		gameView.img_PanelWhite.gameObject.SetActive (false);
		yield return new WaitForSeconds (1.3f);
	
		if (gameView.character.id != (int)HeroSelected.Vegeta && obj != null) {
			if (obj.transform.root != obj.transform) {
				Destroy (obj.transform.parent.gameObject);
			} else {
				Destroy (obj);
			}
		}
		isHitSpecial = false;
		
	}
	// The coroutine above stops with the enemy, so a flash it turned on is turned off here.
	void OnDestroy()
	{
		if (isHitSpecial) {
			gameView.img_PanelWhite.gameObject.SetActive (false);
		}
	}
	IEnumerator ResetAfterHit(float t){
		yield return new WaitForSeconds (t);
		aiStates._nrmTimer = 0;
		aiStates._atTimer = 0;
		nextMove = 0.5f;
	}
}
