/*
 * Persists across scene loads; each Awake overwrites the static current with the newest instance,
 * and DestroyObj removes it.
 */
using UnityEngine;
public class LoadSceneManager : MonoBehaviour
{
    public static LoadSceneManager current;
    public int indexLoad;
    public int isCheckShowRemove;
    public int idHeroCanShow = 1;


    void Awake()
    {
        current = this;
        DontDestroyOnLoad(this);
    }

    public void DestroyObj()
    {
        Destroy(this.gameObject);
    }
}
