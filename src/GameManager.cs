using System.Collections;
using UnityEngine;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("STATES")]
    [Space(10)]
    public bool isStartGaming;
    public bool isEndGame;
    public bool isTesting;

    [Header("CLASS LOCAL")]
    [Space(10)]
    public ListSoundEnemy voiceEnemy;
    public ListSoundEnemy soundEffectEnemy;
    public FormInfor formInfor;
    public ButtonManager btnManager;
    public FormTuts formTuts;
    public GameObject obj_BrokenGlass;
    public GameObject obj_NotEnoughMana;

    [Header("POSITION")]
    [Space(10)]
    public Vector3 posStartPlayer;
    public Vector3 posCurrentPlayer;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The linear move starts after the delay. The coroutine ends at that point, not when the move
    /// finishes.
    /// </summary>
    public IEnumerator MoveObjectTodir(GameObject obj, Vector3 target, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.transform.DOMove(target, time).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Slows the game to scale for time real seconds.
    /// </summary>
    public void PlaySlowMotionEffect(float scale, float time)
    {
        // WaitForSeconds counts scaled time, so waiting time * scale lasts time real seconds. For
        // example, scale 0.2 and time 1 wait 0.2 scaled seconds, which is 1 real second.
        Time.timeScale = scale;
        StartCoroutine(IEResetTimeScale(time * scale));
    }

    private IEnumerator IEResetTimeScale(float t)
    {
        yield return new WaitForSeconds(t);
        Time.timeScale = 1;
    }

    /// <summary>
    /// The match is won: it counts as played and as won.
    /// </summary>
    public void SetEndgame()
    {
        isEndGame = true;
        ConfigManager.instance.CountMatch++;
        ConfigManager.instance.CountMatchWin++;
    }

    public void BrokenGlass()
    {
        obj_BrokenGlass.SetActive(true);
    }

    /// <summary>
    /// Hides after one second of game time. A second call within that second starts another timer,
    /// and the first timer still hides it on its own schedule.
    /// </summary>
    public void SetNotEnoughMana()
    {
        obj_NotEnoughMana.SetActive(true);
        StartCoroutine(IEHideObject(obj_NotEnoughMana, 1f));
    }

    private IEnumerator IEHideObject(GameObject obj, float t)
    {
        yield return new WaitForSeconds(t);
        obj.SetActive(false);
    }

    public void InstanceCoins(GameObject eff, Vector2 pos, float delay, float life)
    {
        StartCoroutine(IEInstanceCoins(eff, pos, delay, life));
    }

    /// <summary>
    /// The copy is made at pos after the delay and destroyed life seconds later.
    /// </summary>
    private IEnumerator IEInstanceCoins(GameObject eff, Vector2 pos, float delay, float life)
    {
        yield return new WaitForSeconds(delay);
        Destroy(Instantiate(eff, pos, Quaternion.identity), life);
    }

    public void SetNameChar(int level)
    {
        // level is 1-based: level 1 shows lstName[0], which is "Form 1" in Scene.
        formInfor.txt_Name.text = formInfor.lstName[level - 1];
    }
}
