using System.Collections;
using UnityEngine;
using Core.Util.Entity;

public class HandlerEnemy : cfxNotificationIntegratedReceiver
{
    // The animation of skill 0, 1 and 2.
    private readonly int[] lstIdAnimSkill = { 4, 6, 7 };
    private EnemyView enemyView;

    void Awake()
    {
        enemyView = GetComponent<EnemyView>();
    }

    /// <summary>
    /// Plays skill index of the enemy; after its timeDelay the hero loses dame Health unless blocking.
    /// </summary>
    public void HandlerSkill(int index)
    {
        CoreSkill coreSkill = enemyView.enemy.lstSkill[index].coreSkill;
        enemyView.isSkill = true;
        enemyView.ActiveEffHand(true);
        enemyView.ChangeAnimation(lstIdAnimSkill[index], false);
        StartCoroutine(IEHitPlayer(coreSkill));
    }

    private IEnumerator IEHitPlayer(CoreSkill coreSkill)
    {
        yield return new WaitForSeconds(coreSkill.timeDelay);
        GameView gameView = enemyView.gameView;
        if (!gameView.isBlock)
        {
            gameView.Health -= coreSkill.dame;
            sendNotification("changehealth");
        }
        enemyView.ActiveEffHand(false);
        enemyView.ChangeAnimation(1, true);
        enemyView.isSkill = false;
    }
}
