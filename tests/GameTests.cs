/*
 * Drives the game through text commands (clicks at screen points, key presses and timed waits) and
 * checks the results in scene objects, the shared Global fields, and the engine's log and draw
 * lists. Each test opens the menu or a level through Menu and Level, then sends commands with Do
 * in the order given. Level clears the log after the play click, so later Logged checks see only
 * what happened once the level began. Global and Engine are static and shared by every test, so
 * only the flags reset in the constructor are sure to start false.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The game, played through the example's scenes and commands on the stand-in engine.</summary>
public class GameTests
{
    public GameTests()
    {
        // xUnit builds a new instance for each test, so these flags start false every time; other
        // Global fields keep whatever the previous test left unless starting a level resets them.
        Global.isPause = Global.perachute = Global.gun2 = Global.gun3 = Global.gun4 = Engine.quit = false;
    }

    static void Menu(int level = 1)
    {
        // The level stored here decides which level the play click later loads;
        // EachLevelEquipsItsGun depends on this to reach levels 1, 3 and 4.
        PlayerPrefs.SetInt("selectedLevel", level);
        Game.Start();
    }

    static void Level(int level = 1)
    {
        Menu(level);
        // This is the same point that PlayLoadsTheLevel clicks to load MainGame.
        Do("click 400 190");
        // Clearing here drops the menu's ad entries, so a level test's Logged check cannot pass on
        // a line the menu wrote.
        Engine.log.Clear();
        // This gives the loaded scene 0.02 seconds of game time before assertions run, the same
        // wait PlayLoadsTheLevel needs before MainGame can be found.
        Do("wait 0.02");
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Game.Command(command);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static bool Logged(string line) => Engine.log.Contains(line);
    /// <summary>
    /// Matching by prefix lets a test give only the start of an entry, such as "button gun3 (200,
    /// 288" without the rest of the rectangle.
    /// </summary>
    static bool Drawn(string item) => Engine.drawn.Any(d => d.StartsWith(item));
    /// <summary>
    /// Lists the numbers of the guns that exist: if only Gun2 is found the result is "2", and if
    /// none is found it is "".
    /// </summary>
    static string ActiveGuns() => string.Concat(Enumerable.Range(1, 4).Where(i => Find("Gun" + i) != null));

    static void Attack()
    {
        // Moving the first spawned enemy to the origin is what starts the attack phase, as
        // EnemyMeetingThePlayersZoneAttacks checks.
        Find("Enemy(Clone)").transform.position = Vector3.zero;
        Do("wait 0.02");
    }

    static void ClearEnemies()
    {
        // Spawned enemies carry the tag "stag"; after they are destroyed, the 0.04 second wait
        // lets the game register that none is left.
        foreach (var enemy in GameObject.FindGameObjectsWithTag("stag")) Object.Destroy(enemy);
        Do("wait 0.04");
    }

    [Fact]
    public void MenuDrawsItsButtonsAndShowsTheAds()
    {
        Menu();
        Assert.True(Drawn("texture menu-background") && Drawn("button play") && Drawn("button more"));
        // The exact sequence is compared, so an extra, missing or reordered ad entry fails the
        // test.
        Assert.Equal(new[] { "StartApp ad loaded", "StartApp ad shown", "StartApp ad loaded", "banner requested", "banner shown", "interstitial requested" }, Engine.log);
    }

    [Fact]
    public void PlayLoadsTheLevel()
    {
        Menu();
        Do("click 400 190", "wait 0.02");
        Assert.NotNull(Find("MainGame"));
    }

    [Fact]
    public void MoreOpensTheStorePage()
    {
        Menu();
        Do("click 400 260");
        Assert.Contains(Engine.log, l => l.StartsWith("open https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void ExitDialogQuitsOnYesAndClosesOnNo()
    {
        Menu();
        // Clicking 520 250 after Escape is the dialog's No: it shows an interstitial and returns
        // to the menu buttons, while 280 250 is Yes and quits.
        Do("key Escape", "click 520 250", "wait 0.02");
        Assert.True(Logged("interstitial shown") && Drawn("button play"));
        Do("key Escape", "click 280 250");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ExitDialogNoShowsNoInterstitialOnceItWasShown()
    {
        Menu();
        Do("key Escape", "click 520 250", "key Escape", "click 520 250");
        // Assert.Single needs exactly one matching entry, so a second No must not show another
        // interstitial.
        Assert.Single(Engine.log, "interstitial shown");
    }

    [Fact]
    public void LevelStartResetsStateEquipsTheGunAndLoadsAds()
    {
        Global.attack = Global.isSucess = true;
        Level(2);
        Assert.False(Global.attack || Global.isSucess);
        Assert.Equal("2", ActiveGuns());
        Assert.True(Logged("StartApp ad loaded") && Logged("interstitial requested"));
    }

    [Fact]
    public void EachLevelEquipsItsGun()
    {
        // Level 4 equips gun 1 again, not gun 4.
        foreach (var (level, guns) in new[] { (1, "1"), (3, "3"), (4, "1") })
        {
            Level(level);
            Assert.Equal(guns, ActiveGuns());
        }
    }

    [Fact]
    public void SpawnerBringsAnEnemyEverySevenSecondsUnlessPaused()
    {
        Level();
        var enemy = Find("Enemy(Clone)");
        Assert.Equal("stag", enemy.tag);
        // A spawned enemy appears at x = -20 or x = -10.
        Assert.Contains(enemy.transform.position.x, new[] { -20f, -10f });
        Assert.Equal(2, enemy.GetComponent<PatrolBehavior>().patrolWalkAnimationList.Length);
        // Seven seconds after the first enemy a second one comes; then seven seconds paused must
        // add none.
        Do("wait 7.1");
        Assert.Equal(2, Global.enemyCounter);
        Do("key Escape", "wait 7");
        Assert.Equal(2, Global.enemyCounter);
    }

    [Fact]
    public void EachLevelStopsSpawningAtItsCount()
    {
        int[] counts = { 6, 8, 10, 12, 12, 12, 14, 16, 18, 20 };
        for (var level = 1; level <= 10; level++)
        {
            Level(level);
            // The wait is seven seconds per enemy plus a margin; on level 1 that is 7 × 6 + 0.1 =
            // 42.1 seconds, enough for all six spawns.
            Do("destroy Enemy1", $"wait {7 * counts[level - 1] + 0.1}");
            Assert.Equal(counts[level - 1], Global.enemyCounter);
            // Only level 9 has a second spawner.
            Assert.Equal(level == 9, Find("Spawner2") != null);
        }
    }

    [Fact]
    public void EnemyWalksItsPatrolPointsPlayingAWalkClip()
    {
        Level();
        Do("wait 5");
        // Precision 0 compares after rounding to whole numbers, so x only needs to round to 5.
        Assert.Equal(5, Find("Enemy2").transform.position.x, 0);
        Assert.Contains(Engine.log, l => l.StartsWith("Enemy2 plays walk"));
        Do("wait 2");
        Assert.Equal(3, Find("Enemy2").transform.position.x, 0);
    }

    [Fact]
    public void EnemyInRangeFiresAndHoldsStillWhilePaused()
    {
        Level();
        // A GameObject converts to true when it exists, so this checks that Enemy1 has its flame
        // and Enemy2 has none.
        Assert.True(Find("Enemy1Flame") && !Find("Enemy2Flame"));
        Assert.False(Find("Enemy1").GetComponent<PatrolBehavior>().enabled);
        Assert.True(Logged("Enemy1 plays fire") && Global.playerHealth < 200);
        Do("wait 5.2");
        Assert.True(Logged("EnemySound sound plays") && Drawn("texture hit"));
        Do("wait 0.6");
        Assert.False(Drawn("texture hit"));
        Do("key Escape");
        var health = Global.playerHealth;
        Do("wait 1");
        Assert.Equal(health, Global.playerHealth);
    }

    [Fact]
    public void DeadEnemyNeitherFiresNorAttacks()
    {
        Level();
        Find("Enemy1").GetComponent<Status>().hp = 0;
        // Both enemies are killed, so neither the one in range nor the one moved by Attack may
        // hurt the player.
        Find("Enemy(Clone)").GetComponent<Status>().hp = 0;
        var health = Global.playerHealth;
        Attack();
        Do("wait 1");
        Assert.Equal(health, Global.playerHealth);
        Assert.False(Global.attackOnPlayer);
    }

    [Fact]
    public void EnemyMeetingThePlayersZoneAttacks()
    {
        Level();
        Attack();
        var enemy = Find("Enemy(Clone)");
        Assert.True(Global.attackOnPlayer && Drawn("texture kill-screen-effect"));
        Assert.False(enemy.GetComponent<PatrolBehavior>().enabled);
        Assert.Contains(enemy.GetComponent<Animation>().playing, new[] { "attack", "attack2" });
        Assert.Equal("", ActiveGuns());
    }

    [Fact]
    public void AttackPhaseBringsFireBlastsAndGunfireUntilNoEnemyIsLeft()
    {
        Level();
        Attack();
        Do("wait 3");
        Assert.NotNull(Find("Enemy2Fire"));
        Assert.StartsWith("attack", Find("Enemy2").GetComponent<Animation>().playing);
        Assert.False(Find("Enemy2").GetComponent<PatrolBehavior>().enabled);
        Assert.True(Logged("BombSound sound plays") && Logged("Gunfire sound plays"));
        Assert.Contains(Engine.objects, g => g.name == "Blast(Clone)" && g.transform.position.z <= 10);
        // After the attack phase, health is compared at zero decimal places with half the screen
        // width.
        Assert.Equal(Screen.width / 2, Global.playerHealth, 0);
        ClearEnemies();
        Assert.True(Global.isSucess);
    }

    [Fact]
    public void ParachutistsComeDownInTheAttackPhaseOnLevelTwo()
    {
        Level(2);
        Assert.Null(Find("Parachutist1"));
        Attack();
        Do("wait 4");
        Assert.Equal(12, Enumerable.Range(1, 12).Count(i => Find("Parachutist" + i)));
        // Each attacker keeps the clip it picked, and any of the clips can be picked.
        string Clips() => string.Join(",", Engine.objects.Where(g => g.GetComponent<StopAllAnimation>() != null).Select(g => g.GetComponent<Animation>().playing));
        var clips = Clips();
        Do("wait 0.02");
        // The string does not change after one more short wait, which shows each attacker keeps
        // its clip.
        Assert.Equal(clips, Clips());
        Assert.Contains("attack2", clips);
        Do("wait 3");
        Assert.Null(Find("Parachute1"));
    }

    [Fact]
    public void BackgroundBlastsEveryFiveSecondsUnlessStartedPaused()
    {
        Level();
        Do("wait 5.1");
        // 5.1 seconds spans two background blasts; their z of 30 or more keeps them apart from the
        // attack-phase blasts at z 10 or less.
        Assert.Equal(2, Engine.log.Count(l => l == "BlastSound sound plays"));
        Assert.Contains(Engine.objects, g => g.name == "Blast(Clone)" && g.transform.position.z >= 30);
        // Level does not reset isPause, so the next level starts paused and must log no blast.
        Global.isPause = true;
        Level();
        Assert.False(Logged("BlastSound sound plays"));
    }

    [Fact]
    public void HealthBarIsDrawnFromThePlayersHealth()
    {
        Level();
        Global.playerHealth = 150;
        Do("wait 0.02");
        // The bar width is the current health written with "0.#", for example 150 gives "box
        // health (0, 0, 150, 32)"; reading it back after the wait allows for any damage taken
        // meanwhile.
        Assert.True(Drawn("box health-background (0, 0, 1000, 32)") && Drawn($"box health (0, 0, {Global.playerHealth:0.#}, 32)"));
    }

    [Fact]
    public void EscapePausesAndTheMenuResumesRestartsOrLeaves()
    {
        Level();
        // The picker is opened first to show that pausing closes it and hides every gun.
        Do("key G", "key Escape");
        Assert.True(Global.isPause && !Global.selectGuns && Drawn("button resume"));
        Assert.Equal("", ActiveGuns());
        // 248 250 resumes, 408 250 restarts the level and 568 250 leaves to the menu; the later
        // clicks below use the same row.
        Do("key Escape", "key Escape", "click 248 250");
        Assert.False(Global.isPause);
        Assert.Equal("1", ActiveGuns());
        var level = Find("MainGame");
        Do("key Escape", "click 408 250", "wait 0.02");
        Assert.NotSame(level, Find("MainGame"));
        Do("key Escape", "click 568 250", "wait 0.02");
        Assert.True(Find("Menu") && Logged("interstitial shown"));
    }

    [Fact]
    public void GameOverWhenHealthRunsOut()
    {
        Level();
        // A tiny positive health is used so that the next 0.02 seconds of game time ends the game.
        Global.playerHealth = 0.01f;
        Do("wait 0.02");
        Assert.True(Global.attack && Drawn("texture game-over"));
        Do("click 248 250");
        Assert.False(Global.attack);
        var level = Find("MainGame");
        // Z restarts the level and turns the activity indicator on.
        Do("key Z", "wait 0.02");
        Assert.True(Logged("activity indicator on"));
        Assert.NotSame(level, Find("MainGame"));
        Global.playerHealth = 0.01f;
        Do("wait 0.02", "click 568 250", "wait 0.02");
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void LevelClearedWhenNoEnemyIsLeft()
    {
        Level();
        ClearEnemies();
        Assert.True(Drawn("texture level-cleared"));
        var level = Find("MainGame");
        // A reloads the level; N after a second clear hides the cleared screen and sets health to
        // 100.
        Do("key A", "wait 0.02");
        Assert.NotSame(level, Find("MainGame"));
        ClearEnemies();
        Do("key N", "wait 1");
        Assert.False(Drawn("texture level-cleared"));
        Assert.Equal(100, Global.playerHealth);
    }

    [Fact]
    public void WeaponPickerOpensWithGAndTheFirstGunGivesInputBack()
    {
        Level(2);
        var input = Find("Player").GetComponent<FPSInputController>();
        Do("key G");
        Assert.True(Global.selectGuns && !input.enabled && Drawn("texture guns"));
        Do("key F1");
        Assert.True(!Global.selectGuns && input.enabled);
        Assert.Equal("1", ActiveGuns());
    }

    [Fact]
    public void LockedGunsDoNothingAndUnlockedOnesEquip()
    {
        Level();
        // This shows gun 3 with a lock; once it is unlocked, clicking 280 336 equips it.
        Do("key G", "click 480 216");
        Assert.True(Global.selectGuns && Drawn("button gun3 (200, 288") && Drawn("button lock (200, 288"));
        Global.gun3 = true;
        Do("click 280 336");
        Assert.False(Global.selectGuns);
        Assert.Equal("3", ActiveGuns());
    }

    [Fact]
    public void CameraImageIsDrawnThroughTheRamp()
    {
        Level();
        Assert.True(Drawn("blit camera to screen through color-correction _RampTex=ramp"));
    }
}
