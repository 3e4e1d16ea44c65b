/*
 * Plays the game from a fresh start with text commands ("click", "mouse x y", "down", "up", "wait
 * s", "key R", "slide") through Game.Play. It checks scene names, shown texts, object presence and
 * GameStatus values. Waits advance game time so countdowns, animations and rounds move on. Each
 * test starts with Game.Start or Game.Training, which reset the engine and delete the stored
 * settings, so coins and volume never carry over between tests. Cost is shared with RuleTests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What a player does, played from the start through the example's scenes.</summary>
public class PlayTests
{
    [Fact]
    public void ButtonsLoadTheirScenesAndQuitEndsTheGame()
    {
        Game.Start();
        // Each click happens in the scene the previous pair reached, so the order matters: Back
        // returns to the scene that opened the current one.
        foreach (var (button, scene) in new[] { ("Play", "LevelSelector"), ("Training", "TrainingLevel"), ("Back", "Menu"), ("Summon", "Summon"),
            ("Single", "SingleSummon"), ("Back", "Summon"), ("Multi", "MultiSummon"), ("Back", "Summon"), ("Back", "Menu"), ("Settings", "Settings"), ("Back", "Menu") })
        {
            Game.Play("click " + button);
            Assert.Equal(scene, Engine.sceneName);
        }
        bool quit = false;
        // Quitting is seen only through Application.quitting; the handler is removed afterwards so
        // it does not stay attached to the shared event.
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Game.Play("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void OneGameStatusKeepsTheCoinsAcrossScenes()
    {
        Game.Start();
        GameStatus status = Game.Find<GameStatus>();
        // With no stored settings the game starts with 500 claw coins.
        Assert.Equal(500, status.clawCoins);
        // The single summon costs 5 (500 → 495), and R reloads Menu. The same GameStatus must
        // survive every load without a second copy appearing.
        Game.Play("click Summon", "click Single", "click Back", "click Back", "key R");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Same(status, Assert.Single(Object.FindObjectsOfType<GameStatus>()));
        Assert.Equal(495, status.clawCoins);
    }

    [Fact]
    public void TheAppliedVolumeGoesToTheMusicAndSurvivesARestart()
    {
        Game.Start();
        // The volume is stored only by Apply; a restart keeps the settings file, so 0.4 is read
        // back on start and into the slider.
        Game.Play("click Settings", "slide Volume 0.4", "click Apply", "click Back");
        Assert.Equal(0.4f, Game.Find<AudioSource>().volume);
        Game.Start(restart: true);
        Assert.Equal(0.4f, Game.Find<AudioSource>().volume);
        Game.Play("click Settings");
        Assert.Equal(0.4f, Game.Find<Slider>().value);
    }

    [Fact]
    public void SummonsAreChargedAndOpenTheirPacks()
    {
        Game.Start();
        Game.Play("click Summon");
        // Text returns null when the label is not shown. 500 − 5 (single) − 50 (multi) gives 445.
        Assert.Equal("500", Game.Text("ClawCoins"));
        Game.Play("click Single");
        Assert.Equal("SingleSummon", Engine.sceneName);
        Game.Play("click Back", "click Multi");
        Assert.Equal("MultiSummon", Engine.sceneName);
        Game.Play("click Back");
        Assert.Equal("445", Game.Text("ClawCoins"));
    }

    [Fact]
    public void DraggingTheZipperToThePacksEndExplodesThePack()
    {
        Game.Start();
        // Pressing at the zipper's start begins the drag; moving to 1219 reaches the pack's end,
        // and 0.2 s lets the explosion happen.
        Game.Play("click Summon", "click Single", "mouse 722 810", "down");
        AudioSource sound = Game.Find<FollowMouse>().sondZipper;
        Explodable pack = Game.Find<Explodable>();
        Assert.True(sound.isPlaying);
        Game.Play("mouse 1219 810", "wait 0.2");
        Assert.False(pack.gameObject.activeSelf);
        Assert.Null(GameObject.Find("Zipper"));
        Assert.Null(GameObject.Find("ZipperLine"));
        Assert.True(GameObject.Find("Card").GetComponent<Animator>().GetBool("open"));
        // Each pack fragment is itself broken again.
        Assert.All(pack.fragments, f => Assert.True(f.activeInHierarchy && f.GetComponent<Explodable>().fragments.Count > 0));
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void EachClickFlipsACardAndTheClickAfterTheLastShowsThemAll()
    {
        Game.Start();
        // After the pack opens, each press-release flips the next card and 4 s lets it settle. The
        // summary appears only on the click after the tenth card.
        Game.Play("click Summon", "click Multi", "mouse 722 810", "down", "mouse 1219 810", "wait 1.2", "up");
        var drawn = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            Game.Play("down", "up", "wait 4");
            Assert.Null(GameObject.Find("Summary"));
            drawn.Add(Game.Text("Card"));
        }
        Game.Play("down", "up");
        Assert.Null(GameObject.Find("Card"));
        // The summary's "Card 1" to "Card 10" labels must match the flipped cards in order.
        Assert.Equal(drawn, Enumerable.Range(1, 10).Select(i => Game.Text("Card " + i)));
    }

    [Fact]
    public void TheTrainingLevelCountsDownThenTeachesOnce()
    {
        Game.Start();
        Game.Play("click Play", "click Training");
        var countdown = new List<string>();
        // The countdown is sampled once a second: four readings from "3" to "GO!".
        for (int i = 0; i < 4; i++)
        {
            countdown.Add(Game.Text("Countdown"));
            Game.Play("wait 1");
        }
        Assert.Equal(new[] { "3", "2", "1", "GO!" }, countdown);
        Game.Play("wait 0.1");
        Assert.Equal("Coach Teddy", Game.Text("Name"));
        // 0.1 s after GO! the sentence reads only "Pick "; the next sentence is read a second
        // after Next.
        Assert.Equal("Pick ", Game.Text("Sentence"));
        Game.Play("click Next", "wait 1");
        Assert.Equal("Win two of three rounds!", Game.Text("Sentence"));
        Game.Play("click Next");
        Assert.Null(GameObject.Find("Dialogue"));
        Assert.True(Game.Find<GameStatus>().trainingLevelExplanationDone);

        // The flag lives in GameStatus, so a second visit skips the dialogue once the 4.2 s
        // countdown has passed.
        Game.Play("click Back", "click Play", "click Training", "wait 4.2");
        Assert.Null(GameObject.Find("Dialogue"));
    }

    [Fact]
    public void ThreeRoundsWithoutPlushiesEndInDefeatAndFreezeTheGame()
    {
        // No card is played, so each of the three rounds is lost. The timer turns from 15 white
        // planning to a coloured 60-second fight, and later rounds bring more enemies. Defeat
        // stops time (timeScale 0) and pays no coins.
        Game.Training();
        Text timer = GameObject.Find("Timer").GetComponent<Text>();
        Assert.Equal(("15", Color.white), (timer.text, timer.color));
        Assert.Single(Game.Tagged("Enemy"), e => e.name == "Weedy(Clone)");
        Game.Play("wait 15.1");
        Assert.Equal("60", timer.text);
        Assert.NotEqual(Color.white, timer.color);

        Game.Play("wait 2");
        Assert.Equal(new[] { "Weedy(Clone)", "Blaze(Clone)", "Splash(Clone)" }, Game.Tagged("Enemy").Select(e => e.name));
        Game.Play("wait 17.1");
        Assert.Contains(Game.Tagged("Enemy"), e => e.name == "Flipo(Clone)");
        Game.Play("wait 17.1");
        Assert.Equal("Defeat", Game.Text("Defeat"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(500, Game.Find<GameStatus>().clawCoins);
    }

    [Fact]
    public void ARaisedCardSpawnsItsPlushyOnTheFieldForItsCost()
    {
        Game.Training();
        Assert.Equal("5", Game.Text("Coins"));
        Assert.All(Object.FindObjectsOfType<ShowCards>(), c => Assert.NotEqual("", c.GetComponent<Text>().text));
        // Clicking a card raises it to a local y of 38. Clicking another one lowers the first back
        // to 0, so only one card is raised at a time.
        Game.Play("click Card1", "wait 1");
        Assert.Equal(38, GameObject.Find("Card1").transform.localPosition.y);
        Game.Play("click Card2", "wait 1");
        Assert.Equal((0f, 38f), (GameObject.Find("Card1").transform.localPosition.y, GameObject.Find("Card2").transform.localPosition.y));

        // Placing at 960,400 spawns the raised card's plushy, named after its Plushies asset plus
        // "(Clone)", and takes its cost from the 5 coins.
        Plushies card = Cost(2, out int cost);
        Game.Play("mouse 960 400", "down", "up");
        GameObject plushy = Assert.Single(Game.Tagged("Player"));
        Assert.Equal(card.name + "(Clone)", plushy.name);
        Assert.Equal((5 - cost).ToString(), Game.Text("Coins"));
    }

    /// <summary>The card in that place of the deck, and its cost.</summary>
    internal static Plushies Cost(int place, out int cost)
    {
        // The shown card is the entry at index id in that ShowCards' card array.
        ShowCards shown = GameObject.Find("Card" + place).GetComponent<ShowCards>();
        cost = shown.card[shown.id].cost;
        return shown.card[shown.id];
    }

    [Fact]
    public void PlushiesWaitWhilePlanningThenFightUntilOneSideIsGone()
    {
        Game.Training();
        Game.Play("click Card1", "mouse 960 400", "down", "up");
        GameObject ally = Game.Tagged("Player")[0], enemy = Game.Tagged("Enemy")[0];
        float distance = Vector2.Distance(ally.transform.position, enemy.transform.position);
        // 14 s is still inside the 15 s planning phase, so the distance must not change; 4 s more
        // is into the fight, where they close in.
        Game.Play("wait 14");
        Assert.Equal(distance, Vector2.Distance(ally.transform.position, enemy.transform.position));
        Game.Play("wait 4");
        Assert.True(Vector2.Distance(ally.transform.position, enemy.transform.position) < distance);

        Health dying = null;
        // Waits at most 60 s for the first Health at or below zero.
        for (int second = 0; second < 60 && dying == null; second++)
        {
            Game.Play("wait 1");
            dying = Object.FindObjectsOfType<Health>().FirstOrDefault(h => h.currentHealth <= 0);
        }
        Assert.True(dying.GetComponent<Animator>().GetBool("dying"));
        Game.Play("wait 2.1");
        // Unity's == treats a destroyed object as null, so this checks that the dying plushy was
        // removed about 2 s after its animation started.
        Assert.True(dying == null);
        Game.Play("wait 2.1");
        // After the round ends, round two's Blaze appears.
        Assert.Contains(Game.Tagged("Enemy"), e => e.name == "Blaze(Clone)");
    }

    [Fact]
    public void RReloadsTheCurrentScene()
    {
        Game.Training();
        // R reloads TrainingLevel, so the placed plushy is gone and the coins and countdown are
        // back at 5 and 3.
        Game.Play("click Card1", "mouse 960 400", "down", "up", "key R");
        Assert.Equal("TrainingLevel", Engine.sceneName);
        Assert.Empty(Game.Tagged("Player"));
        Assert.Equal(("5", "3"), (Game.Text("Coins"), Game.Text("Countdown")));
    }

    [Fact]
    public void TheMenuFitsTheScreenAndSetsTheCursor()
    {
        Game.Start();
        Assert.Equal(1920, ((RectTransform)GameObject.Find("Canvas").transform).rect.width);
        Vector3 scale = GameObject.Find("Background").transform.localScale;
        // The expected x factor includes 16/9, the screen's width-to-height ratio.
        Assert.Equal((10f * 16 / 9 / 10.24f, 10f / 7.68f), (scale.x, scale.y));
        Assert.Equal("plushy paw", Cursor.texture.name);
    }
}
