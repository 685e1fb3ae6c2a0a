using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily rewards; a revealed reward is kept in PlayerPrefs.
/// </summary>
public class DailyrewardData : MonoBehaviour
{
    public const string KEY_REVEAL = "dailyReveal";
    public static DailyrewardData instance;
    public List<Dailyreward> lst;

    void Awake()
    {
        instance = this;
        Load();
    }

    public void Load()
    {
        for (int i = 0; i < lst.Count; i++)
        {
            lst[i].isReveal = PlayerPrefs.GetInt(KEY_REVEAL + i, 0) == 1;
        }
    }
}

public class Dailyreward
{
    public bool isReveal;
}
