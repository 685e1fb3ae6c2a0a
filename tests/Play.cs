/*
 * Helpers that drive the loaded scene the way a player would. Tests run one at a time because they
 * share the scene, PlayerPrefs and Time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a user would: fresh saved data, buttons, taps.
/// </summary>
public static class Play
{
    public static GameView Load()
    {
        // Clearing saved data and resetting timeScale gives every test the same fresh start.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Scene.Load();
        return GameView.instance;
    }

    public static Button Button(int n)
    {
        return GameObject.Find("btn_Skill" + n).GetComponent<Button>();
    }

    public static void Click(int n)
    {
        // A disabled button ignores the click, just as it would for a player.
        if (Button(n).interactable)
        {
            Button(n).onClick.Invoke();
        }
    }

    public static EnemyView Enemy(int index)
    {
        return GameView.instance.obj_LstEnemy.transform.GetChild(index).GetComponent<EnemyView>();
    }

    public static string Anim(Spine.Unity.SkeletonAnimation skeleton)
    {
        // Gives the name of the animation playing on track 0.
        return skeleton.state.GetCurrent(0).ToString();
    }
}
