/*
 * Each property reads or writes its PlayerPrefs key on every use and keeps no cached copy, so the
 * values outlive scene reloads. The static instance points at the component whose Awake ran last.
 */
using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs.
/// </summary>
public class ConfigManager : MonoBehaviour
{
    public static ConfigManager instance;

    void Awake()
    {
        instance = this;
    }

    public int IndexHero
    {
        // Hero 1 when nothing is stored.
        get { return PlayerPrefs.GetInt("indexHero", 1); }
        set { PlayerPrefs.SetInt("indexHero", value); }
    }

    public int LvChar
    {
        // Level 6 when nothing is stored; every other key here defaults to 0.
        get { return PlayerPrefs.GetInt("lvChar", 6); }
        set { PlayerPrefs.SetInt("lvChar", value); }
    }

    public int Vip
    {
        get { return PlayerPrefs.GetInt("vip", 0); }
        set { PlayerPrefs.SetInt("vip", value); }
    }

    public int Gold
    {
        get { return PlayerPrefs.GetInt("gold", 0); }
        set { PlayerPrefs.SetInt("gold", value); }
    }

    public int Beans
    {
        get { return PlayerPrefs.GetInt("beans", 0); }
        set { PlayerPrefs.SetInt("beans", value); }
    }

    public int Gem
    {
        get { return PlayerPrefs.GetInt("gem", 0); }
        set { PlayerPrefs.SetInt("gem", value); }
    }

    public int CountMatch
    {
        get { return PlayerPrefs.GetInt("countMatch", 0); }
        set { PlayerPrefs.SetInt("countMatch", value); }
    }

    public int CountMatchWin
    {
        get { return PlayerPrefs.GetInt("countMatchWin", 0); }
        set { PlayerPrefs.SetInt("countMatchWin", value); }
    }

    public int FreeRemovedown
    {
        get { return PlayerPrefs.GetInt("freeRemoveDown", 0); }
        set { PlayerPrefs.SetInt("freeRemoveDown", value); }
    }
}
