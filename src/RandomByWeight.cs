using UnityEngine;

public class RandomByWeight : MonoBehaviour
{
    /// <summary>
    /// Index 0 or 1, each picked in proportion to its weight.
    /// </summary>
    public int RandomTwoSetElement(int weight1, int weight2)
    {
        return Random.Range(0, weight1 + weight2) < weight1 ? 0 : 1;
    }

    public int RandomThreeSetElement(int weight1, int weight2, int weight3)
    {
        int value = Random.Range(0, weight1 + weight2 + weight3);
        if (value < weight1)
        {
            return 0;
        }
        return value < weight1 + weight2 ? 1 : 2;
    }
}
