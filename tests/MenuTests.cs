/*
 * Checks the loader, the sound lists, the video timer, daily rewards and the remove timer, mostly
 * by writing saved values and then calling Scene.Load. Scene.Load keeps PlayerPrefs, while
 * Play.Load clears them first, so each test sets up its state between the two calls.
 */
using System;
using System.Linq;
using Core.Model;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private static string Reveals()
    {
        // Builds one 0 or 1 character per daily reward, in list order.
        return string.Concat(DailyrewardData.instance.lst.Select(r => r.isReveal ? "1" : "0"));
    }

    [Fact]
    public void LoaderSurvivesSceneLoadsUntilDestroyed()
    {
        Play.Load();
        LoadSceneManager loader = LoadSceneManager.current;
        Scene.Load();
        // The same loader instance survives a scene reload.
        Assert.Same(loader, LoadSceneManager.current);
        loader.DestroyObj();
        // The destroy only takes effect once a step has run.
        Engine.Step(0);
        Assert.True(loader == null);
    }

    [Fact]
    public void SkillSoundsPlayOnTheListSourcesAndNullIsSkipped()
    {
        Play.Load();
        Play.Click(1);
        ListSound sound = Singleton<ListSound>.Instance;
        ListVoice voice = Singleton<ListVoice>.Instance;
        Assert.Same(sound.Tu_KidGoku[0], sound.audioSource.clip);
        Assert.True(sound.audioSource.isPlaying);
        Assert.Same(voice.voice_Tu[0], voice.audioSource.clip);
        // Button 1 plays the first kid clip on the sound source and the first voice clip at pitch
        // 1.2.
        Assert.Equal(1.2f, voice.audioSource.pitch);
        // A null clip is skipped, so the previous clip stays on the source.
        sound.playSound(null);
        Assert.Same(sound.Tu_KidGoku[0], sound.audioSource.clip);
    }

    [Fact]
    public void VideoTimerStoresNowPlusTheWait()
    {
        Play.Load();
        TimeManager.Instance.CallTimeWatchVideoCoin();
        // The end time is saved as a DateTime binary value written as a string.
        DateTime end = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Watchedvideo", "0")));
        // The wait is 300 seconds, and the range down to 299 allows for time that passes during
        // the call.
        Assert.InRange((end - UnbiasedTime.Instance.Now()).TotalSeconds, 299, 300);
    }

    [Fact]
    public void FirstRunRecordsTheDayAndGivesNothing()
    {
        Play.Load();
        // A first run only stores today's day of the year, with no gold and no popup.
        Assert.Equal(UnbiasedTime.Instance.Now().DayOfYear, PlayerPrefs.GetInt("DAY", 0));
        Assert.Equal(0, ConfigManager.instance.Gold);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PopupGift>());
    }

    [Fact]
    public void NewDayResetsRewardsAndGivesTheSummedVipGift()
    {
        Play.Load();
        ConfigManager.instance.Vip = 2;
        ConfigManager.instance.FreeRemovedown = 3;
        new DailyrewardFactory().SaveReveal(3, DailyrewardData.instance.lst);
        // Setting the stored day to yesterday makes the reload count as a new day.
        PlayerPrefs.SetInt("DAY", UnbiasedTime.Instance.Now().AddDays(-1).DayOfYear);
        Scene.Load();
        ConfigManager config = ConfigManager.instance;
        // With Vip 2 the gift comes to 300 gold, 10 beans and 5 gems, and FreeRemovedown is reset
        // from 3 to 1.
        Assert.Equal(new[] { 300, 10, 5, 1 }, new[] { config.Gold, config.Beans, config.Gem, config.FreeRemovedown });
        PopupGift popup = UnityEngine.Object.FindObjectOfType<PopupGift>();
        Assert.True(popup.isOpened && popup.isGiftDaily);
        Assert.Equal(new[] { "+300", "+10", "+5" }, popup.lstTextGift.Select(t => t.text));
        // All six reveal flags are cleared and the stored day moves to today.
        Assert.Equal("000000", Reveals());
        Assert.Equal(UnbiasedTime.Instance.Now().DayOfYear, PlayerPrefs.GetInt("DAY", 0));
    }

    [Fact]
    public void SameDayRevealsRewardsByMatchCounts()
    {
        Play.Load();
        ConfigManager.instance.CountMatch = 5;
        ConfigManager.instance.CountMatchWin = 1;
        ConfigManager.instance.FreeRemovedown = 2;
        new DailyrewardFactory().SaveReveal(4, DailyrewardData.instance.lst);
        Scene.Load();
        // With 5 matches and 1 win, the reveals come out as 110010; on the same day FreeRemovedown
        // and gold do not change.
        Assert.Equal("110010", Reveals());
        Assert.Equal(2, ConfigManager.instance.FreeRemovedown);
        Assert.Equal(0, ConfigManager.instance.Gold);
    }

    [Fact]
    public void ExpiredRemoveTimerIsClearedAndARunningOneKept()
    {
        // An end time a minute in the past is cleared to an empty string, while one a minute ahead
        // is kept.
        foreach (int minutes in new[] { -1, 1 })
        {
            Play.Load();
            string end = UnbiasedTime.Instance.Now().AddMinutes(minutes).ToBinary().ToString();
            PlayerPrefs.SetString("keytimeRemove", end);
            Scene.Load();
            Assert.Equal(minutes < 0 ? "" : end, PlayerPrefs.GetString("keytimeRemove", "none"));
        }
    }
}
