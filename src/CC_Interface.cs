using UnityEngine;

public class CC_Interface : MonoBehaviour
{
    public static CC_Interface Current;
    // Seconds before the free video can be watched again.
    public float timeToWatchFree;

    void Awake()
    {
        Current = this;
    }
}
