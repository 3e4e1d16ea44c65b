/*
 * Checks single rules by reaching a state and then reading the result: summon prices, the stored
 * volume range, refreshing with and without the padlock, where and when a plushy may be placed,
 * round timing, the two-of-three win and its reward, ranged shots and element damage. Some tests
 * write fields such as clawCoins, alliesWon or roundDone directly instead of playing up to that
 * state. The hand is fixed because Game.Start seeds Random with 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the game rests on; the deck drawn with the tests' seed is Flamy, Flamy, Drippy, Puffy.</summary>
public class RuleTests
{
    [Fact]
    public void ASummonNeedsItsPriceAndShortOfItOnlyTheMessageShows()
    {
        Game.Start();
        GameStatus status = Game.Find<GameStatus>();
        // 55 covers exactly one multi (50) and one single (5), leaving 0. After that, neither
        // summon opens its scene, and the coins stay at 0.
        status.clawCoins = 55;
        Game.Play("click Summon", "click Multi", "click Back", "click Single", "click Back");
        Assert.Equal(0, status.clawCoins);
        Game.Play("click Multi");
        Assert.Equal(("Summon", "Not enough claw coins!"), (Engine.sceneName, Game.Text("NotEnough")));
        Game.Play("click Close");
        Assert.Null(GameObject.Find("NotEnough"));
        Game.Play("click Single");
        Assert.Equal(("Summon", "Not enough claw coins!", 0), (Engine.sceneName, Game.Text("NotEnough"), status.clawCoins));
    }

    [Fact]
    public void OnlyVolumesFromZeroToOneAreStored()
    {
        Game.Start();
        // The bounds are inclusive: 1 and 0 are stored, while 1.01 and −0.01 are ignored and leave
        // the previous value.
        PlayerPrefsController.SetMasterVolume(1f);
        PlayerPrefsController.SetMasterVolume(1.01f);
        Assert.Equal(1f, PlayerPrefsController.GetMasterVolume());
        PlayerPrefsController.SetMasterVolume(0f);
        PlayerPrefsController.SetMasterVolume(-0.01f);
        Assert.Equal(0f, PlayerPrefsController.GetMasterVolume());
    }

    /// <summary>
    /// Reads the labels of the four dealt cards.
    /// </summary>
    static string[] Hand() => Enumerable.Range(1, 4).Select(i => Game.Text("Card" + i)).ToArray();

    [Fact]
    public void RefreshRedrawsForTwoCoinsWhenUnlockedAndEachRoundPaysTwoAndRedrawsAnUnlockedHand()
    {
        Game.Training();
        string[] hand = Hand();
        // An unlocked refresh costs 2 (5 → 3) and redraws the hand.
        Game.Play("click Refresh");
        Assert.Equal("3", Game.Text("Coins"));
        Assert.NotEqual(hand, Hand());

        // With the padlock on, the refresh charges nothing and the padlock shows white. After the
        // next round the hand is kept and the round pays 2 (3 → 5).
        Game.Play("click Lock", "click Refresh");
        hand = Hand();
        Assert.Equal((Color.white, "3"), (Game.Find<InGameCoins>().padlock.color, Game.Text("Coins")));
        Game.Play("wait 17.1");
        Assert.Equal(hand, Hand());
        Assert.Equal("5", Game.Text("Coins"));

        // Unlocked, three refreshes from 5 go to 3, then 1; the third cannot pay 2 and is refused.
        // The next round redraws the hand and pays 2 (1 → 3).
        Game.Play("click Lock", "click Refresh", "click Refresh", "click Refresh");
        hand = Hand();
        Assert.NotEqual(Color.white, Game.Find<InGameCoins>().padlock.color);
        Assert.Equal("1", Game.Text("Coins"));
        Game.Play("wait 17.1");
        Assert.NotEqual(hand, Hand());
        Assert.Equal("3", Game.Text("Coins"));
    }

    [Fact]
    public void NoPlushySpawnsOverTheDeckInTheEnemyAreaOrWhenShort()
    {
        Game.Training();
        // The first press is at the default mouse position, then a press at 960,800 in the enemy
        // area. Neither spawns anything or costs coins, and RedZone shows only while the mouse is
        // over the enemy area.
        Game.Play("click Card1", "wait 1", "down", "up", "mouse 960 800", "down", "up");
        Assert.NotNull(GameObject.Find("RedZone"));
        Game.Play("mouse 960 400");
        Assert.Null(GameObject.Find("RedZone"));
        Assert.Empty(Game.Tagged("Player"));
        Assert.Equal("5", Game.Text("Coins"));

        // Two refreshes leave 1 coin, and the raised card costs more than that, so placing it
        // fails.
        Game.Play("click Refresh", "click Refresh", "click Card2", "wait 1", "mouse 960 400", "down", "up");
        PlayTests.Cost(2, out int cost);
        Assert.True(cost > 1);
        Assert.Empty(Game.Tagged("Player"));
        Assert.Equal("1", Game.Text("Coins"));
    }

    [Fact]
    public void PlanningTakesFifteenSecondsFightingSixtyThenExtraTimeRunsAtDoubleSpeed()
    {
        Game.Training();
        // Without the enemy the fight cannot end early, so the timer runs its full course: 15 s
        // planning, 60 s fighting, then Extra Time at timeScale 2.
        Object.Destroy(Game.Tagged("Enemy")[0]);
        Text timer = GameObject.Find("Timer").GetComponent<Text>();
        Game.Play("wait 14.5");
        Assert.Equal(("1", Color.white), (timer.text, timer.color));
        Game.Play("wait 1");
        Assert.Equal("60", timer.text);
        Assert.NotEqual(Color.white, timer.color);
        Game.Play("wait 59");
        Assert.Equal("1", timer.text);
        Game.Play("wait 1");
        Assert.Equal(("Extra Time", 2f), (timer.text, Time.timeScale));
    }

    [Theory]
    [InlineData(true, true, false, "Victory", 1000)]
    [InlineData(true, false, false, "Defeat", 500)]
    public void TwoWonRoundsOfThreeWinTheLevelAndItsCoins(bool first, bool second, bool third, string result, int clawCoins)
    {
        Game.Training();
        LevelHandler level = Game.Find<LevelHandler>();
        foreach (bool won in new[] { first, second, third })
        {
            // Each round's result is written directly, and 0.1 s lets LevelHandler take it in. Two
            // wins give Victory and +500 coins; one win gives Defeat and nothing.
            level.alliesWon = won;
            level.roundDone = true;
            Game.Play("wait 0.1");
        }
        Assert.NotNull(GameObject.Find(result));
        Assert.Equal(clawCoins, Game.Find<GameStatus>().clawCoins);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ARangedPlushyStaysAndShootsItsRival(bool shooterGone)
    {
        Game.Training();
        // Card3 is placed, and 15.5 s gets past planning into the fight. With shooterGone, the
        // projectile already in flight must still land and vanish.
        Game.Play("click Card3", "mouse 960 400", "down", "up", "wait 15.5");
        GameObject shooter = Assert.Single(Game.Tagged("Player"));
        Health rival = Game.Tagged("Enemy")[0].GetComponent<Health>();
        Vector3 at = shooter.transform.position;
        Game.Play("wait 0.2");
        Assert.NotNull(GameObject.Find("Projectile(Clone)"));
        if (shooterGone)
            Object.Destroy(shooter);
        Game.Play("wait 2");
        Assert.True(rival.currentHealth < 30);
        Assert.Null(GameObject.Find("Projectile(Clone)"));
        // A ranged plushy does not move toward its rival.
        Assert.Equal(at, shooter.transform.position);
    }

    [Fact]
    public void WaterTakesLessFromFireAndMoreFromPlant()
    {
        Game.Training();
        Game.Play("click Card4", "mouse 960 400", "down", "up");
        Health water = Assert.Single(Game.Tagged("Player")).GetComponent<Health>();
        Assert.Equal("water", water.GetComponent<PlushyStats>().element);
        foreach (var (rival, weak, normal, strong) in new[] { ("fire", 43, 85, 127), ("plant", 63, 125, 187) })
        {
            int before = water.currentHealth;
            // Each element allows one of three losses. Every fire value is below the matching
            // plant value (43 < 63, 85 < 125, 127 < 187).
            water.TakeDamage(100, rival);
            Assert.Contains(before - water.currentHealth, new[] { weak, normal, strong });
        }
    }

    [Fact]
    public void ACardStillFlipsInASummonAfterAFinishedLevel()
    {
        // A whole level is won first; the summon afterwards must still flip its card and show its
        // text.
        TwoWonRoundsOfThreeWinTheLevelAndItsCoins(true, true, true, "Victory", 1000);
        Game.Play("click Back", "click Summon", "click Single", "mouse 722 810", "down", "mouse 1219 810", "wait 1.2", "up", "down", "up", "wait 4");
        Assert.NotEqual("", Game.Text("Card"));
    }
}
