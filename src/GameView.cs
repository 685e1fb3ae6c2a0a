using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonWarrior2.DataObject;

/// <summary>
/// Holds the match: the hero, the enemies under obj_LstEnemy by wave, and the shared health and
/// mana values that the player and the enemies read.
/// </summary>
public class GameView : MonoBehaviour
{
    public static GameView instance;

    [Header("CLASS LOCAL")]
    [Space(10)]
    public GameManager gameManager;
    public CameraShake camShake;
    public ActionSkill actionSkill;
    public EventAnimator eventAnimator;
    public RandomByWeight rdScript;
    public HeadHealthEnemyManager _headHealthEnemyManager;
    public Camera cam;
    [HideInInspector]
    public PlayerView playerView;
    [HideInInspector]
    public Character character;
    // Every hero's data; the one played is found by its id.
    public List<Character> lstCharacter;

    [Header("SCENE")]
    [Space(10)]
    public Vector3[] lstPosEnemy;
    public GameObject obj_LstEnemy;
    [HideInInspector]
    public GameObject obj_tu;
    public Image img_PanelWhite;
    public Image img_Goku;
    public Image img_Vegeta;
    [HideInInspector]
    public Vector3 vt_Atkmelee;

    [Header("STATES")]
    [Space(10)]
    public bool isChangeMap;
    public bool isSkill;
    public bool isHitted;
    public bool isBlock;
    public bool nextNormal;

    [Header("VALUES")]
    [Space(10)]
    public float Health;
    public float MaxHealth;
    public float Mana;
    public float MaxManaPL;
    public float HealthEnemy;
    public float MaxHealthEnemy;
    public float ManaEnemy;
    public int CountCombo;
    public int WaveCurrent;
    public int MaxWave;
    public int Count_BossInWave;
    public int soBoss;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // IndexHero must match an id in lstCharacter. With no match, character is null and
        // CreatePlayer throws.
        character = lstCharacter.Find(c => c.id == ConfigManager.instance.IndexHero);
        CreatePlayer(0);
        Health = MaxHealth;
        Mana = MaxManaPL;
        WaveCurrent = 1;
        // soBoss counts the enemies of every wave, MaxWave takes the highest wave, and the pool
        // holds wave 1's health only. Scene's enemies give a soBoss of 3, a MaxWave of 2 and a
        // pool of 250.
        foreach (EnemyView enemy in LstEnemy())
        {
            soBoss++;
            if (enemy.Wave > MaxWave)
            {
                MaxWave = enemy.Wave;
            }
            if (enemy.Wave == 1)
            {
                Count_BossInWave++;
                HealthEnemy += enemy.heath;
            }
        }
        MaxHealthEnemy = HealthEnemy;
        gameManager.isStartGaming = true;
    }

    private List<EnemyView> LstEnemy()
    {
        List<EnemyView> lst = new List<EnemyView>();
        // The list is in child order, the same order that tap and Status number.
        for (int i = 0; i < obj_LstEnemy.transform.childCount; i++)
        {
            lst.Add(obj_LstEnemy.transform.GetChild(i).GetComponent<EnemyView>());
        }
        return lst;
    }

    public void OnClickSkill(int index)
    {
        isHitted = false;
        playerView.handlerPlayer.HandlerSkill(index);
    }

    public void CreatePlayer(int level)
    {
        // level indexes the hero's lstPrefab. Start passes 0, the first form.
        GameObject obj = Instantiate(character.lstPrefab[level], gameManager.posStartPlayer, Quaternion.identity);
        playerView = obj.GetComponent<PlayerView>();
        gameManager.posCurrentPlayer = obj.transform.position;
    }

    /// <summary>
    /// The enemies of the wave walk in; the map change lasts until none of them is moving.
    /// </summary>
    public void NextWave(int wave)
    {
        isChangeMap = true;
        // The pool is reset to this wave's health alone. Scene's wave 2 gives 200.
        HealthEnemy = 0;
        List<EnemyView> lstWave = LstEnemy().FindAll(e => e.Wave == wave);
        foreach (EnemyView enemy in lstWave)
        {
            enemy.GetComponent<CapsuleCollider2D>().enabled = true;
            enemy.Move(enemy.indexPosFirst);
            HealthEnemy += enemy.heath;
        }
        MaxHealthEnemy = HealthEnemy;
        StartCoroutine(IEWaitChangeMap(lstWave));
    }

    private IEnumerator IEWaitChangeMap(List<EnemyView> lstWave)
    {
        // Checked once per frame. An empty wave ends the map change at once, while an enemy that
        // never stops keeps it on.
        while (lstWave.Exists(e => e.isMoving))
        {
            yield return null;
        }
        isChangeMap = false;
        nextNormal = false;
    }

    /// <summary>
    /// Every enemy of the wave is dead but the pool still holds health: the next wave starts.
    /// </summary>
    public void CheckNextWaveException()
    {
        // Runs only while a later wave exists, the pool is above zero, and no enemy of this wave
        // has health left.
        if (WaveCurrent < MaxWave && HealthEnemy > 0 && !LstEnemy().Exists(e => e.Wave == WaveCurrent && e.heath > 0))
        {
            WaveCurrent++;
            // Wave 2 takes count_BossWave2, and every later wave takes count_BossWave3.
            Count_BossInWave = WaveCurrent == 2 ? _headHealthEnemyManager.count_BossWave2 : _headHealthEnemyManager.count_BossWave3;
            // nextNormal stays true until IEWaitChangeMap ends the map change.
            nextNormal = true;
            NextWave(WaveCurrent);
        }
    }

    public void CheckEndGameException()
    {
        // The isEndGame check keeps SetEndgame, and its match counts, to a single run.
        if (soBoss <= 0 && !gameManager.isEndGame)
        {
            gameManager.isEndGame = true;
            gameManager.SetEndgame();
        }
    }
}
