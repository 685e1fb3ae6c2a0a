/*
 * Drives the game from text. Main first forces invariant culture and loads the scene, then feeds
 * the first two words of each input line to Command. Command checks the argument and acts on the
 * live scene through GameView.instance and other singletons. It returns an error text or null, and
 * Main prints that text or, on null, a fresh Status line. Status gathers hero, wave, enemy,
 * currency and reward state into one line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part. Loads the scene, then reads commands from stdin and prints
/// one status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Makes the interpolated numbers in Status print with a dot, e.g. 1.5, whatever the
        // machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Load();
        Console.WriteLine(Status());
        string line;
        // Stops at end of input or on a line that trims to quit; a blank line prints nothing.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // Words after the second are ignored, and a missing argument becomes an empty
                // string.
                Console.WriteLine(Command(words[0], words.Length > 1 ? words[1] : "") ?? Status());
            }
        }
    }

    private static string Command(string name, string arg)
    {
        float value;
        bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        // Only these four need a number, so wait with no argument answers bad number: ''.
        if (!isNumber && (name == "skill" || name == "tap" || name == "block" || name == "wait"))
        {
            return "bad number: '" + arg + "'";
        }
        Transform lstEnemy = GameView.instance.obj_LstEnemy.transform;
        switch (name)
        {
            case "skill":
                // The argument is used as text, so skill 3 finds btn_Skill3 but skill 3.0 finds
                // nothing.
                GameObject obj = GameObject.Find("btn_Skill" + arg);
                if (obj == null)
                {
                    return "no skill button " + arg + " (1-7)";
                }
                Button button = obj.GetComponent<Button>();
                // A locked button is skipped silently, and the status line still follows.
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
                break;
            case "tap":
                // The cast below truncates, so tap 1.7 taps enemy 1.
                if (value < 0 || value >= lstEnemy.childCount)
                {
                    return "no enemy " + arg;
                }
                lstEnemy.GetChild((int)value).gameObject.SendMessage("OnMouseDown");
                break;
            case "block":
                GameView.instance.playerView.handlerPlayer.HandlerBlockStates((int)value);
                break;
            case "wait":
                Engine.Run(value);
                break;
            case "video":
                TimeManager.Instance.CallTimeWatchVideoCoin();
                // With nothing stored under Watchedvideo, the default 0 prints 0001-01-01
                // 00:00:00.
                Console.WriteLine("free video again at " + DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Watchedvideo", "0"))).ToString("yyyy-MM-dd HH:mm:ss"));
                break;
            case "day":
                // Moves the offset one day forward, then reloads the scene under the shifted
                // offset.
                UnbiasedTime.Instance.deviceOffset += TimeSpan.FromDays(1);
                Scene.Load();
                break;
            case "scene":
                Scene.Load();
                break;
            default:
                return "unknown command: " + name + " (skill N, tap I, block 1|0, wait S, video, scene, day, quit)";
        }
        // Null tells Main to print the status line.
        return null;
    }

    public static string Status()
    {
        GameView gameView = GameView.instance;
        PlayerView playerView = gameView.playerView;
        ConfigManager config = ConfigManager.instance;
        Transform lstEnemy = gameView.obj_LstEnemy.transform;
        string enemies = string.Join(" ", Enumerable.Range(0, lstEnemy.childCount).Select(i =>
        {
            EnemyView enemy = lstEnemy.GetChild(i).GetComponent<EnemyView>();
            // Each enemy prints as [index health (x,y) animation], with - when track 0 plays
            // nothing.
            return $"[{i} {enemy.heath:0} ({enemy.transform.position.x:0.0},{enemy.transform.position.y:0.0}) {enemy.skeleton.state.GetCurrent(0)?.ToString() ?? "-"}]";
        }));
        // FindObjectOfType skips inactive objects, so this stays - while the popup is hidden.
        PopupGift popup = UnityEngine.Object.FindObjectOfType<PopupGift>();
        string gift = popup == null ? "-" : string.Join(",", popup.lstTextGift.Select(t => t.text));
        // One digit per reward, e.g. 100000 when only the first of six is revealed.
        string reveals = string.Concat(DailyrewardData.instance.lst.Select(r => r.isReveal ? "1" : "0"));
        return $"t={Time.time:0.00} hero={gameView.character.id} lv={playerView.levelTransform} anim={playerView.skeletonAnimation.state.GetCurrent(0)?.ToString() ?? "-"} skin={playerView.skeletonAnimation.Skeleton.SkinName ?? "-"} " +
            $"hp={gameView.Health:0}/{gameView.MaxHealth:0} mana={gameView.Mana:0.#}/{gameView.MaxManaPL:0} notice={(gameView.gameManager.obj_NotEnoughMana.activeSelf ? "not-enough-mana" : "-")} | " +
            $"wave={gameView.WaveCurrent}/{gameView.MaxWave} pool={gameView.HealthEnemy:0} combo={gameView.CountCombo} enemies={enemies} end={gameView.gameManager.isEndGame} | " +
            $"gold={config.Gold} beans={config.Beans} gem={config.Gem} matches={config.CountMatch} wins={config.CountMatchWin} reveals={reveals} popup={gift}";
    }
}
