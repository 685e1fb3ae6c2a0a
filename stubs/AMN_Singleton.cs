// Stand-in for the plugin's singleton base (AMN_Singleton): Instance is the live T, or a new
// object holding one.
using UnityEngine;

public class AMN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            T instance = FindObjectOfType<T>();
            return instance != null ? instance : new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
