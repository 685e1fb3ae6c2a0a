/*
 * Both methods add Time.deltaTime to their own timer only while the enemy's wave is current, then
 * fire and reset once it passes the threshold.
 */
using UnityEngine;

/// <summary>
/// The enemy's move and attack timers; only enemies of the current wave act.
/// </summary>
public class AIStates : MonoBehaviour
{
    [HideInInspector]
    public float _nrmTimer;
    [HideInInspector]
    public float _atTimer;
    private EnemyView enemyView;

    void Awake()
    {
        enemyView = GetComponent<EnemyView>();
    }

    public void InitMove()
    {
        if (enemyView.Wave == enemyView.gameView.WaveCurrent)
        {
            _nrmTimer += Time.deltaTime;
            if (_nrmTimer >= enemyView.nextMove && !enemyView.isMoving)
            {
                // While moving, the timer keeps growing, so the next move comes as soon as the
                // enemy stops.
                _nrmTimer = 0;
                // Integer Random.Range excludes the top, so four slots give 0 to 3.
                enemyView.Move(Random.Range(0, enemyView.gameView.lstPosEnemy.Length));
            }
        }
    }

    public void InitAttack()
    {
        if (enemyView.Wave == enemyView.gameView.WaveCurrent)
        {
            _atTimer += Time.deltaTime;
            if (_atTimer >= enemyView.attackRate)
            {
                _atTimer = 0;
                enemyView.SetAttack();
            }
        }
    }
}
