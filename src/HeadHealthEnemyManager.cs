using UnityEngine;

public class HeadHealthEnemyManager : MonoBehaviour
{
    public int count_BossWave2;
    public int count_BossWave3;
}
