using UnityEngine;
using Spine.Unity;
using Core.Util;

public class PlayerView : MonoBehaviour
{
    [HideInInspector]
    public GameView gameView;
    [HideInInspector]
    public HandlerPlayer handlerPlayer;
    [HideInInspector]
    public SkeletonAnimation skeletonAnimation;
    [HideInInspector]
    public CameraShake camShake;
    [HideInInspector]
    public ActionSkill actionSkill;
    [HideInInspector]
    public CapsuleCollider2D capsulecoll;
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public GameObject skill;

    [Header("EFFECT")]
    [Space(10)]
    public GameObject eff_TuSkill;
    public GameObject eff_VanNC;
    public GameObject eff_HandL;
    public GameObject eff_HandR;
    public GameObject eff_lighting;
    public GameObject eff_khienbaove;

    [Header("POS BONE SKILL")]
    [Space(10)]
    public GameObject posCenterHand;
    public GameObject posHandSkill;
    public GameObject posSkillKi;
    public GameObject posSkillFinal;
    public CapsuleCollider2D[] lstCollMelee;

    [Header("STATES")]
    [Space(10)]
    public int levelTransform;
    public bool isAttackMelee;
    public bool isSpecialSkill;
    public bool isNormalSkill;
    public bool isTransform;
    public bool isShield;
    [HideInInspector]
    public Vector3 posCurrent;

    private readonly string[] lstStrAnim =
    {
        "idle",
        "idle_1",
        "move_up",
        "move_down",
        "attack_1",
        "tu_skill_1",
        "attack_2",
        "attack_3",
        "melee_1",
        "melee_2",
        "melee_3",
        "transform",
        "block",
        "tu_skill_2",
        "attack_4",
        "attack_5",
        "tu_skill_3",
    };

    void Awake()
    {
        gameView = GameView.instance;
        handlerPlayer = GetComponent<HandlerPlayer>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        capsulecoll = GetComponent<CapsuleCollider2D>();
        trans = transform;
        camShake = gameView.camShake;
        actionSkill = gameView.actionSkill;
    }

    public void ChangeAnimation(int idAnim, bool isLoop)
    {
        skeletonAnimation.state.SetAnimation(0, lstStrAnim[idAnim], isLoop);
    }

    public void ControllerEff(bool isHandL, bool isHandR, bool isVanNC, bool isLighting)
    {
        Utils.SetActiveObject(eff_HandL, isHandL);
        Utils.SetActiveObject(eff_HandR, isHandR);
        Utils.SetActiveObject(eff_VanNC, isVanNC);
        Utils.SetActiveObject(eff_lighting, isLighting);
    }

    public void ControlCollision(bool coll1, bool coll2, bool coll3, bool coll4)
    {
        lstCollMelee[0].enabled = coll1;
        lstCollMelee[1].enabled = coll2;
        lstCollMelee[2].enabled = coll3;
        lstCollMelee[3].enabled = coll4;
    }

    /// <summary>
    /// Degrees from the hand to the first enemy, or 0 when none is left.
    /// </summary>
    public int AngleSkill()
    {
        if (gameView.obj_LstEnemy.transform.childCount == 0)
        {
            return 0;
        }
        Vector3 dir = gameView.obj_LstEnemy.transform.GetChild(0).position - posCenterHand.transform.position;
        return (int)(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
    }
}
