// The game's scene, built in code as Unity would load it: the objects, their components and the
// inspector's values, with blank placeholder art. Prefabs sit under an inactive parent.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is registered as scene 0, so each restart runs it again and these static fields then point
/// at the new scene's objects.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The ball and every ring segment sit this far from their centre, so the ball lines up with a
    /// segment when their angles match.
    /// </summary>
    public const float Radius = 2;
    /// <summary>
    /// Sizes the ball meshes, trail heights, backgrounds and both shop lists alike, so an index
    /// valid for one is valid for all.
    /// </summary>
    public const int Items = 4;
    public static readonly string[] ColorNames = { "red", "yellow", "green", "blue" };
    static readonly Color32[] Palette = { new Color32(230, 60, 60, 255), new Color32(240, 210, 50, 255), new Color32(60, 200, 90, 255), new Color32(60, 120, 230, 255) };

    public static GameObject player, ball, ringSpawnPoint, stars;
    public static CanvasController canvas;
    public static PauseController pause;
    public static SettingsController settings;
    public static GameShop shop;
    public static HurdleManager hurdles;
    public static Image vibrationImage, soundImage;

    public static void Build()
    {
        // Nothing under this inactive parent wakes or is seen by GameObject.Find. The prefab
        // objects themselves stay active, so a copy made under an active parent is live.
        GameObject prefabs = Make("Prefabs", null, false);

        Camera camera = Add<Camera>("Main Camera", null);
        // ScreenToWorldPoint adds this position, so a pointer at the screen's middle maps to x 0,
        // y 0, z -10.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<SimpleCameraShake>().shakeCam = camera.transform;

        GameManager manager = Add<GameManager>("GameManager", null);
        Add<AdsController>("AdsController", null);
        GameObject audio = Make("Audio", null);
        audio.AddComponent<MonoAudioMaster>();
        audio.AddComponent<AudioSource>();
        Add<MyDifficultySetter>("DifficultySetter", null);

        GameObject ui = Make("Canvas", null);
        canvas = ui.AddComponent<CanvasController>();
        GameObject settingsButtons = Make("SettingsButtons", ui);
        ringSpawnPoint = Make("RingSpawnPoint", ui);
        stars = Make("Stars", ui, false, typeof(RectTransform));
        GameObject score = Make("Score", ui, false);
        // Set reaches CanvasController's private fields by name. A name matching no field makes
        // GetField return null, and Build then fails with a NullReferenceException.
        Set(canvas, "tapToStartTxt", Make("TapToStartText", ui));
        Set(canvas, "ringSpawnPoint", ringSpawnPoint);
        Set(canvas, "ringPrefab", Make("Ring", prefabs));
        Set(canvas, "title", Make("Title", ui));
        Set(canvas, "score", score);
        Set(canvas, "pauseBtn", Make("PauseButton", ui));
        Set(canvas, "SettingsBtns", settingsButtons);
        Set(canvas, "tapToStartBtn", Make("TapToStartButton", ui));
        Set(canvas, "starsScore", stars);
        // These are the names Host clicks; they count as on screen only while SettingsButtons is
        // active.
        foreach (string size in new[] { "0.75", "1", "1.5" })
            Make("Ring " + size, settingsButtons);
        Make("ShopButton", settingsButtons);

        player = Make("Player", null);
        // Turned half a turn about z, the player puts the ball at world x 0, y -2, which Host's
        // angle reports as 180.
        player.transform.rotation = Quaternion.Euler(0, 0, 180);
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.speed = 10;
        playerScript.speedincrementar = 0.17f;
        ball = Make("Ball", player);
        ball.transform.localPosition = new Vector3(0, Radius, 0);
        playerScript.rend = ball.AddComponent<Renderer>();
        ball.AddComponent<MeshFilter>();
        // Only spheres on an object with a Rigidbody probe for overlaps, so the ball finds
        // segments while segments never find each other. Centres less than 0.5 + 0.6 = 1.1 apart
        // count as touching.
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        ball.AddComponent<Rigidbody>();
        playerScript.trailren = Add<TrailRenderer>("Trail", ball);
        playerScript.Perfect = Make("Perfect", ui, false);
        playerScript.Perfect.AddComponent<Perfect>();
        playerScript.perfectParticle = Add<ParticleSystem>("PerfectParticle", player, false);
        playerScript.speedTxt = Add<Text>("Speed", ui);

        Add<Joystick>("Joystick", null);

        hurdles = Add<HurdleManager>("HurdleManager", null);
        hurdles.distancetoadd = 20;
        // One ring prefab has four colour groups of three segments, the other three groups of
        // four.
        hurdles.Hurdle = new[] { Ring(prefabs, 4), Ring(prefabs, 3) };
        hurdles.colorParticle = Add<ParticleSystem>("ColorParticle", hurdles.gameObject);
        hurdles.GameOverParticle = Add<ParticleSystem>("GameOverParticle", hurdles.gameObject);

        pause = Add<PauseController>("PauseController", null);
        // The hidden PauseCanvas keeps ResumeButton off screen until the pause panel shows.
        pause.pauseCanvas = Make("PauseCanvas", null, false);
        Make("ResumeButton", pause.pauseCanvas);

        settings = Add<SettingsController>("Settings", null);
        Set(settings, "vibrationImage", vibrationImage = Add<Image>("VibrationButton", settingsButtons));
        Set(settings, "soundImage", soundImage = Add<Image>("SoundButton", settingsButtons));
        // Each sprite is named after its field, and that name is what Screen prints for the
        // settings.
        foreach (string sprite in new[] { "vibrationONSprite", "vibrationOFFSprite", "soundONSprite", "soundOFFSprite" })
            Set(settings, sprite, new Sprite { name = sprite });

        // The shop starts hidden; its buttons and items count as on screen only after the "shop"
        // command activates it.
        GameObject shopPanel = Make("Shop", ui, false);
        shop = shopPanel.AddComponent<GameShop>();
        shop.globeBt = Add<Image>("GlobesTab", shopPanel).gameObject;
        shop.bgBt = Add<Image>("BackgroundsTab", shopPanel).gameObject;
        shop.globeSpr = new[] { new Sprite { name = "globes tab" }, new Sprite { name = "globes tab selected" } };
        shop.bgSpr = new[] { new Sprite { name = "backgrounds tab" }, new Sprite { name = "backgrounds tab selected" } };
        shop.globeFill = Make("Globes", shopPanel);
        shop.bgFill = Make("Backgrounds", shopPanel);
        manager.globe = new Mesh[Items];
        manager.trailY = new float[Items];
        manager.backgrounds = new Sprite[Items];
        for (int i = 0; i < Items; i++)
        {
            manager.globe[i] = new Mesh { name = "globe " + i };
            manager.trailY[i] = 0.1f * i;
            shop.totalGlobeList.Add(Item(shop.globeFill, "Globe " + i));
            shop.totalBgList.Add(Item(shop.bgFill, "Background " + i));
            // The background sprites are the very Sprite objects of the shop items' images, so
            // background i shows as "Background i".
            manager.backgrounds[i] = shop.totalBgList[i].transform.Find("globe").GetComponent<Image>().sprite;
        }
        shop.extractBt = Make("DrawButton", shopPanel);
        shop.adsBt = Make("VideoButton", shopPanel);
        Make("CloseButton", shopPanel);
        shop.starsScore = Add<Text>("ShopStars", shopPanel);
        shop.tips = Make("Tips", shopPanel, false);
        shop.tips.AddComponent<Animator>();
        Add<Text>("Unlocked", shop.tips);
        Add<Image>("starsBg", Make("Rewarded", shop.tips));

        manager.Player = player;
        // GameManager.GameOver activates this panel, which holds RestartButton.
        manager.GameOverObject = Make("GameOver", ui, false);
        Make("RestartButton", manager.GameOverObject);
        manager.background = Add<Image>("Background", null);
        // Score starts inactive, but GameManager.Update still writes its Text and Screen reads it.
        manager.scoreText = score.AddComponent<Text>();
        manager.starsText = stars.AddComponent<Text>();
        manager.passSound = Add<AudioSource>("PassSound", manager.gameObject);
        manager.gameOverSound = Add<AudioSource>("GameOverSound", manager.gameObject);
    }

    /// <summary>
    /// A ring prefab: twelve segments, 30 degrees apart, in equal colour groups. With the ball's
    /// collider, the ball touches the nearest segment about a unit ahead of a ring, before the ring
    /// counts as passed, even at top speed.
    /// </summary>
    static GameObject Ring(GameObject prefabs, int groups)
    {
        Hurdle hurdle = Add<Hurdle>("Ring of " + groups, prefabs);
        hurdle.colors.AddRange(Palette);
        hurdle.options.AddRange(new[] { 0, 1, 2, 3 });
        for (int part = 0; part < 12; part++)
        {
            // A new group starts every 12 / groups segments: with 4 groups at parts 0, 3, 6 and 9,
            // with 3 groups at 0, 4 and 8. The groups are equal only when groups divides 12.
            if (part % (12 / groups) == 0)
                hurdle.typeofhurdles.Add(new Hurdle.HurdleTypes());
            GameObject segment = Make("Segment", hurdle.gameObject);
            // Segment part stands part × 30 degrees about z from straight up; part 1 sits at x -1,
            // y 1.73.
            segment.transform.localPosition = Quaternion.Euler(0, 0, part * 30) * new Vector3(0, Radius, 0);
            segment.AddComponent<Renderer>();
            segment.AddComponent<ColorSetter>();
            SphereCollider collider = segment.AddComponent<SphereCollider>();
            collider.radius = 0.6f;
            // These triggers carry no Rigidbody, so only the ball's probe finds them.
            collider.isTrigger = true;
            hurdle.typeofhurdles[hurdle.typeofhurdles.Count - 1].parts.Add(segment);
        }
        return hurdle.gameObject;
    }

    /// <summary>A shop item with the children GameShop looks up.</summary>
    static GameObject Item(GameObject fill, string name)
    {
        GameObject item = Make(name, fill);
        Make("select", item);
        Make("locking", item);
        Add<Text>("value", item);
        // The image sprite carries the item's name, such as "Globe 2".
        Add<Image>("globe", item).sprite = new Sprite { name = name };
        return item;
    }

    /// <summary>
    /// Build runs while the engine is loading, so neither SetActive nor AddComponent wakes anything
    /// here. Awake and OnEnable run after Build returns.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true, params System.Type[] types)
    {
        GameObject made = new GameObject(name, types);
        // Objects left at the root are the ones Load enables afterwards and a scene change
        // destroys.
        made.transform.parent = parent == null ? null : parent.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Since no Awake runs until Build returns, fields set after AddComponent are already in place
    /// when Awake reads them, as GameManager's Awake reads backgrounds.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>An inspector value of a private [SerializeField].</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
