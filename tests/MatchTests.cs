/*
 * Runs a match scene through the Play helpers and checks the hero, enemies, waves, mana,
 * transforms and weighted picks against the values it expects. Each test starts from Play.Load,
 * which wipes saved data, so tests do not depend on each other. Time moves forward with Engine.Run
 * for a span or Engine.Step for one frame, and each result is read back from GameView, its
 * children and the buttons. The checks only hold when the steps run in the order written.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void MatchStartCreatesTheHeroAndWalksWaveOneIn()
    {
        GameView gameView = Play.Load();
        // The hero starts at transform level 0.
        Assert.Equal(0, gameView.playerView.levelTransform);
        // At the start the match is on wave 1 of 2, soBoss is 3 and the enemies' combined health
        // is 250.
        Assert.Equal(new[] { 1, 2, 3, 250 }, new[] { gameView.WaveCurrent, gameView.MaxWave, gameView.soBoss, (int)gameView.HealthEnemy });
        Assert.Equal(gameView.MaxHealth, gameView.Health);
        // Waiting 3.1 seconds gives the wave time to walk in before positions are read.
        Engine.Run(3.1f);
        // Enemy 0 has reached the first stored slot, within two decimals, while enemy 2 is still
        // parked at x 16 as the waiting wave-2 enemy.
        Assert.Equal(gameView.lstPosEnemy[0].x, Play.Enemy(0).transform.position.x, 2);
        Assert.Equal(16, Play.Enemy(2).transform.position.x);
    }

    [Fact]
    public void EnemiesOfTheWaveAttackWithASkillPickedByWeight()
    {
        GameView gameView = Play.Load();
        // With both skill percentages at zero, enemy 1's weighted pick can only land on its
        // remaining option, so the damage it deals is predictable.
        Play.Enemy(1).PercentSkill1 = Play.Enemy(1).PercentSkill2 = 0;
        Engine.Run(3.2f);
        // The expected health is 200 less 5 and 10, that is 185.
        Assert.Equal(200 - 5 - 10, gameView.Health);
        // The health bar's fill follows Health over MaxHealth.
        Assert.Equal(gameView.Health / gameView.MaxHealth, gameView.gameManager.formInfor.img_HealthPL.fillAmount);
        // The waiting enemy 2 does not attack.
        Assert.False(Play.Enemy(2).isSkill);
    }

    [Fact]
    public void TapTeleportsTheHeroForAMeleeHitAndBack()
    {
        GameView gameView = Play.Load();
        Engine.Run(3.07f);
        Vector3 home = gameView.playerView.transform.position;
        Vector3 target = Play.Enemy(0).transform.position;
        // SendMessage calls the enemy's OnMouseDown the way a tap would.
        Play.Enemy(0).gameObject.SendMessage("OnMouseDown");
        Engine.Run(0.1f);
        // The hero lands 2 units to the left of the tapped enemy and has already hurt it below its
        // starting 100.
        Assert.Equal(target.x - 2, gameView.playerView.transform.position.x, 2);
        Assert.True(Play.Enemy(0).heath < 100);
        Engine.Run(1);
        // One second later the hero is back at the exact x it started from.
        Assert.Equal(home.x, gameView.playerView.transform.position.x);
    }

    [Fact]
    public void SkillButtonSpendsManaAndItsBlastHitsAnEnemy()
    {
        GameView gameView = Play.Load();
        Engine.Run(3.07f);
        Play.Click(2);
        // The cast costs 10 × 1.4, so mana drops from 200 to 186, checked to three decimals.
        Assert.Equal(200 - 10 * 1.4f, gameView.Mana, 3);
        Engine.Run(1.5f);
        // The blast takes enemy 0 from 100 to 70, and the wave total falls by the same 30, from
        // 250 to 220.
        Assert.Equal(70, Play.Enemy(0).heath);
        Assert.Equal(220, gameView.HealthEnemy);
    }

    [Fact]
    public void SkillWithoutEnoughManaShowsTheNoticeAndCostsNothing()
    {
        GameView gameView = Play.Load();
        // Ten mana is not enough for the skill behind button 2.
        gameView.Mana = 10;
        Play.Click(2);
        Assert.Equal(10, gameView.Mana);
        Assert.True(gameView.gameManager.obj_NotEnoughMana.activeSelf);
        // The notice hides itself again within about a second.
        Engine.Run(1.1f);
        Assert.False(gameView.gameManager.obj_NotEnoughMana.activeSelf);
    }

    [Fact]
    public void DeadlyBlastKillsTheEnemyItHits()
    {
        GameView gameView = Play.Load();
        Engine.Run(3.07f);
        // Raising this skill's damage to 1000 makes button 2's blast deadly.
        gameView.character.lstSkill[1].coreSkill.dame = 1000;
        Play.Click(2);
        Engine.Run(1);
        // The killed enemy has been removed, soBoss falls from 3 to 2 and the kill counts as one
        // combo.
        Assert.Equal(2, gameView.obj_LstEnemy.transform.childCount);
        Assert.Equal(2, gameView.soBoss);
        Assert.Equal(1, gameView.CountCombo);
    }

    [Fact]
    public void DamageIsCappedAndTheLastEnemiesBringTheNextWaveThenTheWin()
    {
        GameView gameView = Play.Load();
        Play.Enemy(0).TakeDamage(1000, new Vector2(), false, false, false);
        // A second hit in the same frame, before the dead enemy is gone, kills nothing more.
        Play.Enemy(0).TakeDamage(1000, new Vector2(), false, false, false);
        // Enemy 0 had only 100 health, so the first 1000 hit removes just 100 (250 to 150) and the
        // second removes nothing.
        Assert.Equal(150, gameView.HealthEnemy);
        Assert.Equal(2, gameView.soBoss);
        // Killing the last active wave-1 enemy starts wave 2, whose enemy count and health total
        // of 200 are set at once.
        Play.Enemy(1).TakeDamage(1000, new Vector2(), false, false, false);
        Assert.Equal(2, gameView.WaveCurrent);
        Assert.Equal(gameView._headHealthEnemyManager.count_BossWave2, gameView.Count_BossInWave);
        Assert.True(gameView.isChangeMap);
        Assert.Equal(200, gameView.HealthEnemy);
        // The map change lasts under 2 seconds.
        Engine.Run(2);
        Assert.False(gameView.isChangeMap);
        // Killing enemy 0 of wave 2 ends the game and records one match played and one win.
        Play.Enemy(0).TakeDamage(1000, new Vector2(), false, false, false);
        Assert.True(gameView.gameManager.isEndGame);
        Assert.Equal(1, ConfigManager.instance.CountMatch);
        Assert.Equal(1, ConfigManager.instance.CountMatchWin);
    }

    [Fact]
    public void KidsFirstTransformSwapsInANewPlayer()
    {
        GameView gameView = Play.Load();
        PlayerView kid = gameView.playerView;
        // The first transform raises MaxHealth to 400 straight away and greys out button 6 while
        // it plays.
        Play.Click(6);
        Assert.Equal(400, gameView.MaxHealth);
        Assert.False(Play.Button(6).interactable);
        Engine.Run(2);
        // After 2 seconds the old PlayerView is destroyed, so it compares equal to null, and a new
        // one at level 1 takes its place.
        Assert.True(kid == null && gameView.playerView != null);
        Assert.Equal(1, gameView.playerView.levelTransform);
        Assert.Equal("Form 2", gameView.gameManager.formInfor.txt_Name.text);
        // The name text and the avatar both switch to form index 1.
        Assert.Same(gameView.gameManager.formInfor.sprs_Goku[1], gameView.gameManager.formInfor.avt_Chars.overrideSprite);
        Assert.True(Play.Button(6).interactable);
    }

    [Fact]
    public void TransformLevelsSetStatsAndUnlockTheSpecials()
    {
        GameView gameView = Play.Load();
        Play.Click(6);
        Engine.Run(2);
        List<string> levels = new List<string>();
        // Levels 2 to 6 are each reached by clicking twice and waiting one second.
        for (int level = 2; level <= 6; level++)
        {
            // A second press while the transform plays is refused.
            Play.Click(6);
            Play.Click(6);
            Engine.Run(1);
            // Each entry records MaxHealth, Mana, and whether buttons 4 and 7 can be pressed.
            levels.Add(gameView.MaxHealth + "/" + gameView.Mana + " " + Play.Button(4).interactable + " " + Play.Button(7).interactable);
        }
        // From level 3, health and mana double with each level, from 400 up to 6400; button 4
        // unlocks at level 4 and button 7 only at level 6.
        Assert.Equal(new[] { "400/400 False False", "800/800 False False", "1600/1600 True False", "3200/3200 True False", "6400/6400 True True" }, levels);
        Assert.Equal("ssj_5", gameView.playerView.skeletonAnimation.Skeleton.SkinName);
        // At level 6 button 6 stays disabled, so no further transform is possible.
        Assert.False(Play.Button(6).interactable);

        // Enemies destroyed while the special's hit flashes white take the flash with them, and
        // with no enemy left its blast still flies off the screen.
        gameView.playerView.handlerPlayer.dameSkillSpecial2 = 0.1f;
        // Button 4 fires the special that is unlocked at level 4.
        Play.Click(4);
        // A blast as wide as the screen hits the enemies at once, wherever they have moved.
        gameView.playerView.skill.transform.GetChild(2).GetComponent<CapsuleCollider2D>().radius = 20;
        // Steps at 30 fps for at most 150 frames, which is 5 seconds, until the white flash
        // appears.
        for (int i = 0; i < 150 && !gameView.img_PanelWhite.gameObject.activeSelf; i++)
        {
            Engine.Step(1 / 30f);
        }
        Assert.True(gameView.img_PanelWhite.gameObject.activeSelf);
        // Destroy is deferred, as the later check that the loader is null only after
        // Engine.Step(0) shows, so childCount stays fixed while this loop runs.
        for (int i = 0; i < gameView.obj_LstEnemy.transform.childCount; i++)
        {
            Object.Destroy(Play.Enemy(i).gameObject);
        }
        Engine.Run(7);
        Assert.False(gameView.img_PanelWhite.gameObject.activeSelf);
        // Having found nothing to hit, the blast ends 4 units past the right edge of the camera
        // view, which is the camera x plus half of CAMERA_WIDTH.
        Assert.Equal(Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2 + 4, gameView.playerView.skill.transform.GetChild(2).position.x, 2);
    }

    [Fact]
    public void VegetasFinalBlastFliesOffScreenWithNoEnemyLeft()
    {
        Play.Load();
        // Scene.Load keeps saved data, unlike Play.Load, so the hero index chosen here takes
        // effect on the reload.
        ConfigManager.instance.IndexHero = 2;
        Scene.Load();
        GameView gameView = GameView.instance;
        // Six transforms reach level 6, which unlocks button 7.
        for (int level = 1; level <= 6; level++)
        {
            Play.Click(6);
            Engine.Run(2);
        }
        for (int i = 0; i < gameView.obj_LstEnemy.transform.childCount; i++)
        {
            Object.Destroy(Play.Enemy(i).gameObject);
        }
        Play.Click(7);
        Engine.Run(7);
        // This blast is the skill's child 1 rather than child 2, and its position is checked to
        // whole units only.
        Assert.Equal(Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2 + 4, gameView.playerView.skill.transform.GetChild(1).position.x, 0);
    }

    [Fact]
    public void ToIdleClearsTheBusyFlagsAndSlowMotion()
    {
        GameView gameView = Play.Load();
        Engine.Run(3.07f);
        PlayerView playerView = gameView.playerView;
        // Button 1 starts the special skill together with its effect object.
        Play.Click(1);
        Assert.True(playerView.isSpecialSkill && playerView.eff_TuSkill.activeSelf);
        // Slow motion is set by hand so the test can check that ToIdle restores normal speed.
        Time.timeScale = 0.5f;
        Engine.Run(3);
        Assert.False(playerView.isSpecialSkill || playerView.eff_TuSkill.activeSelf || gameView.isSkill);
        Assert.Equal(1, Time.timeScale);
        // After 3 seconds everything is back to idle and timeScale is 1 again.
        Assert.Equal("idle_1", Play.Anim(playerView.skeletonAnimation));
    }

    [Fact]
    public void MeleeComboGoesOnOnlyAfterAHit()
    {
        GameView gameView = Play.Load();
        Engine.Run(3.07f);
        List<string> hit = new List<string>();
        List<string> missed = new List<string>();
        // The waiting wave-2 enemy has no collider yet, so the second combo hits nothing.
        foreach (List<string> anims in new[] { hit, missed })
        {
            // The first pass taps enemy 0 and the second taps enemy 2, and each pass records one
            // second of animations at 30 fps.
            Play.Enemy(anims == hit ? 0 : 2).gameObject.SendMessage("OnMouseDown");
            for (int i = 0; i < 30; i++)
            {
                Engine.Step(1 / 30f);
                anims.Add(Play.Anim(gameView.playerView.skeletonAnimation));
            }
        }
        // Only a combo that connects goes on to melee_3, while a miss drops back to idle.
        Assert.Contains("melee_3", hit);
        Assert.DoesNotContain("idle", hit);
        Assert.Contains("idle", missed);
        Assert.DoesNotContain("melee_3", missed);
    }

    [Fact]
    public void BlockStopsEnemyHits()
    {
        GameView gameView = Play.Load();
        // Argument 1 starts the block and 0 ends it.
        gameView.playerView.handlerPlayer.HandlerBlockStates(1);
        Assert.Equal("block", Play.Anim(gameView.playerView.skeletonAnimation));
        Engine.Run(3.2f);
        // In the same 3.2 seconds that cost an unblocked hero 15 health, a blocking hero loses
        // nothing.
        Assert.Equal(gameView.MaxHealth, gameView.Health);
        gameView.playerView.handlerPlayer.HandlerBlockStates(0);
        Assert.False(gameView.isBlock);
    }

    [Fact]
    public void EnemiesFourteenAndFifteenHaveTheirOwnAnimations()
    {
        Play.Load();
        List<string> names = new List<string>();
        foreach (EnemyView enemy in new[] { Play.Enemy(0), Play.Enemy(1), Play.Enemy(2) })
        {
            // Animation ids 1 and 5 resolve to different names for enemy 0 than for enemies 1 and
            // 2.
            enemy.ChangeAnimation(1, true);
            names.Add(Play.Anim(enemy.skeleton));
            enemy.ChangeAnimation(5, false);
            names.Add(Play.Anim(enemy.skeleton));
        }
        Assert.Equal(new[] { "idle", "tu_skill_3", "idle_2", "tu_skill_4", "idle_2", "tu_skill_4" }, names);
        // Argument true turns on both hand effects.
        Play.Enemy(1).ActiveEffHand(true);
        Assert.True(Play.Enemy(1).eff_Hand_L.activeSelf && Play.Enemy(1).eff_Hand_R.activeSelf);
    }

    [Fact]
    public void WeightedPicksFollowTheWeights()
    {
        RandomByWeight random = Play.Load().rdScript;
        // A weight of 1 against weights of 0 always returns the index of the element carrying the
        // 1.
        Assert.Equal(new[] { 0, 1, 0, 1, 2 }, new[] { random.RandomTwoSetElement(1, 0), random.RandomTwoSetElement(0, 1), random.RandomThreeSetElement(1, 0, 0), random.RandomThreeSetElement(0, 1, 0), random.RandomThreeSetElement(0, 0, 1) });
    }
}
