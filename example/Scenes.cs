// The scenes as the Unity project holds them: objects, components and the fields the inspector
// sets, with blank placeholder sprites. Prefabs and card assets are made once, kept under an
// inactive holder that survives scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static List<Plushies> cards;
    static GameObject[] enemies;
    static GameObject projectile;

    /// <summary>The game starts in Menu.</summary>
    public static void Start()
    {
        AddAll();
        Engine.LoadScene("Menu");
        Engine.Step();
    }

    /// <summary>Makes the assets and adds the scenes in build order.</summary>
    static void AddAll()
    {
        Engine.layers[8] = "Player";
        Engine.layers[9] = "Enemy";
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);

        projectile = Make("Projectile", prefabs.transform);
        Sprite(projectile, 0.3f, 0.3f);
        projectile.AddComponent<Rigidbody2D>();
        Area(projectile, 0.3f, 0.3f);
        projectile.AddComponent<SpawnableDistanceAttack>();

        cards = new List<Plushies>
        {
            Asset("Flamy", "fire", "melee", 3, 40, 10, 2f, true, prefabs.transform),
            Asset("Drippy", "water", "distance", 2, 25, 6, 1.5f, true, prefabs.transform),
            Asset("Sprouty", "plant", "melee", 2, 45, 7, 1.5f, true, prefabs.transform),
            Asset("Puffy", "water", "melee", 1, 25, 5, 2f, true, prefabs.transform),
        };
        enemies = new[]
        {
            Asset("Blaze", "fire", "distance", 0, 20, 4, 1f, false, prefabs.transform).plushy,
            Asset("Weedy", "plant", "melee", 0, 30, 5, 1f, false, prefabs.transform).plushy,
            Asset("Splash", "water", "melee", 0, 25, 5, 1f, false, prefabs.transform).plushy,
            Asset("Flipo", "fire", "melee", 0, 50, 7, 1f, false, prefabs.transform).plushy,
        };

        Add("Menu", Menu);
        Add("LevelSelector", LevelSelector);
        Add("TrainingLevel", TrainingLevel);
        Add("Summon", Summon);
        Add("SingleSummon", () => PackOpening(1, Explodable.ShatterType.Triangle));
        Add("MultiSummon", () => PackOpening(10, Explodable.ShatterType.Voronoi));
        Add("Settings", Settings);
    }

    static void Add(string name, Action build) => Engine.AddScene(name, () =>
    {
        Player.Clear();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        build();
    });

    static void Menu()
    {
        Make("GameStatus").AddComponent<GameStatus>();
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        ((RectTransform)canvas.transform).rect = new Rect(0, 0, 1440, 1080);
        canvas.AddComponent<CanvasScaler>();
        GameObject background = Make("Background");
        Sprite(background, 10.24f, 7.68f);
        background.AddComponent<ScreenScaler>();
        Label("Title", "Plushies");
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        Button("Play", loader.LoadLevelSelector);
        Button("Summon", loader.LoadSummon);
        Button("Settings", loader.LoadSettings);
        Button("Quit", loader.QuitGame);
        Sound(Make("Music")).Play();
        Make("Cursor").AddComponent<MouseInteraction>().cursorArrow = new Texture2D { name = "plushy paw" };
        Make("Reset").AddComponent<Reset>();
    }

    static void LevelSelector()
    {
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        Button("Training", loader.LoadTrainingLevel);
        Button("Back", loader.LoadMenu);
    }

    static void Settings()
    {
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        Slider volume = Make("Volume").AddComponent<Slider>();
        Player.Slider("Volume", volume);
        SettingsController settings = Add<SettingsController>(Make("SettingsController"), ("volumeSlider", volume));
        Button("Apply", settings.ApplySettings);
        Button("Back", loader.LoadMenu);
    }

    static void Summon()
    {
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        GameObject message = Label("NotEnough", "Not enough claw coins!").gameObject;
        ClawCoins coins = Add<ClawCoins>(Label("ClawCoins", "").gameObject, ("notEnoughClawCoins", message));
        Button("Single", coins.SingleSummon);
        Button("Multi", coins.MultiSummon);
        Button("Close", coins.CloseMessage, message.transform);
        Button("Back", loader.LoadMenu);
        message.SetActive(false);
    }

    /// <summary>The pack with its zipper; the hidden card that flips, and the hidden summary of every card drawn.</summary>
    static void PackOpening(int howManyCards, Explodable.ShatterType shatterType)
    {
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        Button("Back", loader.LoadSummon);

        GameObject pack = Make("Pack");
        Sprite(pack, 4, 6);
        pack.AddComponent<BoxCollider2D>().size = new Vector2(4, 6);
        pack.AddComponent<Explodable>().shatterType = shatterType;
        pack.AddComponent<ExplodableFragments>();
        pack.AddComponent<ExplodeOnClick>();

        GameObject zipperLine = Make("ZipperLine", null, 0, 2.5f);
        Sprite(zipperLine, 4, 0.1f);
        GameObject zipper = Make("Zipper", null, -2.2f, 2.5f);
        Sprite(zipper, 0.4f, 0.4f);
        zipper.AddComponent<Rigidbody2D>();
        zipper.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        zipper.AddComponent<FollowMouse>().sondZipper = Sound(zipper);

        GameObject card = Card("Card");
        card.AddComponent<Animator>();
        GameObject cardBack = Make("CardBack", card.transform);
        Sprite(cardBack, 3, 4);
        cardBack.SetActive(false);
        GameObject summary = Make("Summary");
        List<GameObject> shown = Enumerable.Range(1, howManyCards).Select(i => Card("Card " + i, summary.transform)).ToList();
        summary.SetActive(false);
        Add<FlipCards>(card, ("howManyCards", howManyCards), ("cardBack", cardBack), ("summon", summary), ("cards", shown));
        card.SetActive(false);

        GameObject packEnd = Make("PackEnd", null, 2.4f, 2.5f);
        packEnd.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        OpenPack openPack = packEnd.AddComponent<OpenPack>();
        openPack.zipper = zipper;
        openPack.zipperLine = zipperLine;
        openPack.card = card;
    }

    /// <summary>The field between the deck (bottom) and the enemy area (top); four cards in the deck.</summary>
    static void TrainingLevel()
    {
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        Button("Back", loader.LoadMenu);

        GameObject victory = Label("Victory", "Victory!").gameObject;
        GameObject defeat = Label("Defeat", "Defeat").gameObject;
        victory.SetActive(false);
        defeat.SetActive(false);
        Add<LevelHandler>(Make("LevelHandler"), ("victory", victory), ("defeat", defeat),
            ("fireAmongus", enemies[0]), ("plantAmongus", enemies[1]), ("waterAmongus", enemies[2]), ("flipo", enemies[3]));
        Text timer = Label("Timer", "");
        timer.gameObject.AddComponent<InGameTimer>().timeCounter = timer;

        List<GameObject> hand = Enumerable.Range(1, 4).Select(i => Card("Card" + i)).ToList();
        InGameCoins coins = Add<InGameCoins>(Make("InGameCoins"), ("cards", hand));
        coins.coinText = Label("Coins", "");
        coins.padlock = Make("Padlock").AddComponent<Image>();
        coins.padlock.color = new Color32(0, 0, 0, 127);
        for (int i = 0; i < 4; i++)
        {
            SelectableCard selectable = hand[i].AddComponent<SelectableCard>();
            selectable.thisCard = hand[i];
            Player.Button(hand[i], hand[i].name, selectable.CardSelected, new Vector2(636 + 216 * i, 108));
        }
        foreach (GameObject card in hand)
            card.GetComponent<SelectableCard>().cardsDeck = hand.Where(c => c != card).Select(c => c.GetComponent<SelectableCard>()).ToList();
        Button("Refresh", coins.RefreshButton);
        Button("Lock", coins.Lock);

        Text countdown = Label("Countdown", "");
        GameObject panel = Make("Dialogue");
        DialogueManager dialogueManager = Add<DialogueManager>(panel, ("gameObject", panel));
        dialogueManager.nameText = Label("Name", "", panel.transform);
        dialogueManager.dialogueText = Label("Sentence", "", panel.transform);
        Button("Next", dialogueManager.DisplayNextSentence, panel.transform);
        panel.SetActive(false);
        var dialogue = new Dialogue
        {
            name = "Coach Teddy",
            sentences = new[] { "Pick a card, then click the field to place its plushy.", "Win two of three rounds!" }
        };
        Add<StartingCountdown>(Make("StartingCountdown"), ("countdownDisplay", countdown), ("dialogue", dialogue)).dialogueManager = dialogueManager;

        GameObject deck = Make("Deck", null, 0, -4);
        Area(deck, 17.8f, 2);
        deck.AddComponent<CantSpawnOverDeck>();
        GameObject enemyArea = Make("EnemyArea", null, 0, 3);
        Area(enemyArea, 17.8f, 4);
        GameObject redZone = Make("RedZone", enemyArea.transform);
        Sprite(redZone, 17.8f, 4);
        redZone.SetActive(false);
        Add<CantSpawnInEnemyArea>(enemyArea, ("enemyArea", redZone));
        Make("Reset").AddComponent<Reset>();
    }

    /// <summary>A card asset and, for a plushy of the player's or a rival's, its prefab.</summary>
    static Plushies Asset(string name, string element, string range, int cost, int maxHealth, int attackDamage, float speed, bool ally, Transform prefabs)
    {
        var asset = new Plushies
        {
            name = name, element = element, range = range, cost = cost, maxHealth = maxHealth, attackDamage = attackDamage, speed = speed,
            cardBorder = Blank(1, 1), cardBackground = Blank(1, 1), cardRarity = Blank(1, 1), cardElement = Blank(1, 1),
            cardArtwork = Blank(1, 1), plushySprite = Blank(1, 1)
        };
        GameObject plushy = asset.plushy = Make(name, prefabs);
        plushy.tag = ally ? "Player" : "Enemy";
        plushy.layer = ally ? 8 : 9;
        plushy.AddComponent<SpriteRenderer>();
        plushy.AddComponent<Rigidbody2D>();
        plushy.AddComponent<BoxCollider2D>();
        plushy.AddComponent<Animator>().AddClip("attacking", (0.3f, "Attack"), (0.5f, "StopAttack"));
        PlushyStats stats = plushy.AddComponent<PlushyStats>();
        stats.plushies = asset;
        stats.isAlly = ally;
        GameObject healthBar = Make("HealthBar", plushy.transform, 0, 0.7f);
        Add<Health>(plushy, ("slider", healthBar.AddComponent<Slider>()), ("healthbar", healthBar.AddComponent<Image>()));
        Transform attackPoint = Make("AttackPoint", plushy.transform, 0.6f, 0).transform;
        if (range == "melee")
            Add<MeleeAttack>(plushy, ("attackPoint", attackPoint));
        else
            Add<DistanceAttack>(plushy, ("attackPoint", attackPoint), ("attackPrefab", projectile));
        return asset;
    }

    /// <summary>A card that shows any of the card assets: its images and texts on one object.</summary>
    static GameObject Card(string name, Transform parent = null)
    {
        var card = new GameObject(name, typeof(RectTransform));
        card.transform.SetParent(parent, false);
        ShowCards show = card.AddComponent<ShowCards>();
        show.card = cards;
        foreach (FieldInfo field in typeof(ShowCards).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            field.SetValue(show, card.AddComponent(field.FieldType));
        return card;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>Adds the component and sets its fields as the inspector does, private ones too.</summary>
    static T Add<T>(GameObject o, params (string field, object value)[] fields) where T : Component
    {
        T component = o.AddComponent<T>();
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Button(string name, Action onClick, Transform parent = null) => Player.Button(Label("button", name, parent).gameObject, name, onClick);

    static Sprite Blank(float width, float height) => new Sprite { name = "blank", bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };

    static void Sprite(GameObject o, float width, float height) => o.AddComponent<SpriteRenderer>().sprite = Blank(width, height);

    static void Area(GameObject o, float width, float height)
    {
        BoxCollider2D area = o.AddComponent<BoxCollider2D>();
        area.size = new Vector2(width, height);
        area.isTrigger = true;
    }

    /// <summary>An audio source whose volume the stored setting gives at start.</summary>
    static AudioSource Sound(GameObject o)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        Add<AudioPrefs>(o, ("audioSource", new[] { source }));
        return source;
    }
}
