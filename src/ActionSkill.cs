using System.Collections;
using UnityEngine;
using DG.Tweening;
using DragonWarrior2;

/// <summary>
/// Launches the hero's skill prefabs and holds the hit effects of each hero.
/// </summary>
public class ActionSkill : MonoBehaviour
{
    [Header("HIT EFFECT")]
    [Space(10)]
    public GameObject[] lstHit_EnemyByGoku;
    public GameObject[] lstHit_EnemyByVegeta;

    [Header("SKILL")]
    [Space(10)]
    public GameObject[] lstSkillSongoku;
    public GameObject[] lstSkillVegeta;
    public GameObject eff_coins;
    public GameObject eff_Teleport;
    public GameObject eff_transformKid;

    public void ActionSkill1(int idHero, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDelay, float timeDir, int countAction, float dame, bool canMove)
    {
        ActionSkillRotation(idHero, indexSkill, posStart, posEnd, timeDelay, timeDir, countAction, dame, canMove, 0);
    }

    /// <summary>
    /// Spawns countAction skills, timeDelay apart; a moving one flies from posStart to posEnd
    /// turned by angle degrees around posStart, in timeDir, and is recycled there.
    /// </summary>
    public void ActionSkillRotation(int idHero, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDelay, float timeDir, int countAction, float dame, bool canMove, int angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        Vector3 dir = posEnd - posStart;
        Vector3 end = posStart + new Vector3(dir.x * Mathf.Cos(rad) - dir.y * Mathf.Sin(rad), dir.x * Mathf.Sin(rad) + dir.y * Mathf.Cos(rad));
        StartCoroutine(IEActionSkill(idHero, indexSkill, posStart, end, timeDelay, timeDir, countAction, dame, canMove));
    }

    private IEnumerator IEActionSkill(int idHero, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDelay, float timeDir, int countAction, float dame, bool canMove)
    {
        GameObject prefab = idHero == (int)HeroSelected.Vegeta ? lstSkillVegeta[indexSkill] : lstSkillSongoku[indexSkill];
        for (int i = 0; i < countAction; i++)
        {
            GameObject obj = prefab.Spawn(posStart);
            InforDameSkill inforDame = obj.GetComponent<InforDameSkill>();
            if (inforDame != null)
            {
                inforDame.damage = dame;
            }
            // The specials wait at the hand until the attack event launches one of their children.
            if (indexSkill == 3 || indexSkill == 4)
            {
                GameView.instance.playerView.skill = obj;
                if (idHero == (int)HeroSelected.Vegeta)
                {
                    GameView.instance.obj_tu = obj;
                }
            }
            if (canMove)
            {
                obj.transform.DOMove(posEnd, timeDir).SetEase(Ease.Linear).OnComplete(delegate
                {
                    obj.Recycle();
                });
            }
            yield return new WaitForSeconds(timeDelay);
        }
    }
}
