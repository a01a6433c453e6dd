// The example host's scenes: plays the engine's part with the stand-in. What a scene file would hold is
// built here in code: the prefabs the game loads and the scenes in build order, each with the objects its
// scripts need and the references they read. Blank where the engine would hold art (no sprites, silent clips).
//
// Scenes (build index: name: root objects; children in brackets):
// Every scene: "GameHelper" (the launch scene's makes the GameController, which starts before the title);
// from 1 to 5 also "Main Camera" (tag MainCamera) and "EventSystem".
// 0 "Launch": "Prelaunch".
// 1 "Title": "Title".
// 2 "World Select": "World Select" [ "Scroll View Content" [ "Page 1".."Page 4" [ "Level Button 1".."Level Button 40" ] ] ].
// 3 "Level Select": "Level Select" [ "World 1 Background".."World 4 Background", "Total Stars",
//   "Level Button 1".."Level Button 40", "Pagination Arrow" [ "Arrow" ] ].
//   A level button: [ "Label", "Off", "On", "Star 1".."Star 3" [ "Active Star", "Inactive Star" ] ].
// 4 "Level": "LevelController", "Mask", "Line Template" (inactive), "LevelBuilder",
//   "LevelHud" [ "Pause Screen" (inactive) [ "Level Text" ], "Star 1".."Star 3" [ "Active Star", "Inactive Star" ], "Fade" ],
//   "LevelCompleteScreen" (inactive) [ "Star 1".."Star 3" [ "Active Star", "Inactive Star" ], "Play Button",
//   "Level Complete Text", "Great Text" ], "AdManager", "WorldCompleteScreen" (inactive), "TapToBegin",
//   "Level Background" [ "Top Wall", "Bottom Wall", "Left Wall", "Right Wall" ]; the camera also has SmoothCamera2D (off).
//   The level builder adds its item, mask point and background containers and "OutlineLineCreated".
// 5 "Game Complete": "Game Complete".
// 6 "Shop", 7 "Settings": only the GameHelper.
// Prefabs: "GameController" (+ its "LoadingScreen" [ "Black Cover", "Loading Screen" ], "GameMusic", "World1Music",
// "World2Music", "World3Music"); under Resources "Prefabs/": DoodleSpawn (its "Doodle" [ "Body", "Eyes" ]), Cat, Cloud, MaskPoint.
using System;
using System.Reflection;
using DigitalRuby.FastLineRenderer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        GameController controller = ControllerPrefab();

        GameObject doodle = Engine.MakePrefab("Doodle"), body = Make("Body", doodle.transform);
        doodle.tag = "Doodle";
        body.tag = "Player";
        GameObject eyes = Make("Eyes", doodle.transform, typeof(DoodleEyes));
        eyes.GetComponent<DoodleEyes>().Body = body;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>().size = new Vector2(0.25f, 0.25f);
        body.AddComponent<JumpAndMove>().jumpForce = 300;
        body.AddComponent<DoodleCostume>().Eyes = eyes;
        Prefab("DoodleSpawn", typeof(DoodleSpawn)).GetComponent<DoodleSpawn>().Doodle = doodle;
        GameObject cat = Prefab("Cat", typeof(BoxCollider2D), typeof(CatDestroyed));
        cat.tag = "Cat";
        Prefab("Cloud", typeof(CloudMovement));
        Prefab("MaskPoint").tag = "MaskPoint";

        Engine.AddScene("Launch", () =>
        {
            Make("Prelaunch", null, typeof(Prelaunch));
            Helper(controller);
        });
        Engine.AddScene("Title", () =>
        {
            Common(controller);
            Make("Title", null, typeof(Title)).GetComponent<Title>().TitleMusic = Clip("Title Music");
        });
        Engine.AddScene("World Select", () =>
        {
            Common(controller);
            GameObject select = Make("World Select", null, typeof(WorldSelect));
            GameObject content = Make("Scroll View Content", select.transform, typeof(RectTransform));
            select.GetComponent<WorldSelect>().ScrollViewContent = content;
            for (int p = 0; p < 4; p++)
            {
                GameObject page = Make("Page " + (p + 1), content.transform, typeof(RectTransform));
                page.GetComponent<RectTransform>().anchoredPosition = new Vector2(1136 * p, 0);
                for (int i = 1; i <= 10; i++) LevelButton(p * 10 + i, page.transform);
            }
        });
        Engine.AddScene("Level Select", () =>
        {
            Common(controller);
            LevelSelect select = Make("Level Select", null, typeof(LevelSelect)).GetComponent<LevelSelect>();
            select.LevelBGs = new GameObject[4];
            for (int w = 0; w < 4; w++) select.LevelBGs[w] = Make("World " + (w + 1) + " Background", select.transform);
            select.totalStarText = Label("Total Stars", select.transform);
            for (int n = 1; n <= 40; n++) LevelButton(n, select.transform);
            GameObject arrow = Make("Pagination Arrow", select.transform, typeof(Toggle), typeof(PaginationArrow));
            arrow.GetComponent<PaginationArrow>().arrow = Make("Arrow", arrow.transform);
        });
        Engine.AddScene("Level", () => Level(controller, cat));
        Engine.AddScene("Game Complete", () =>
        {
            Common(controller);
            Make("Game Complete", null, typeof(GameComplete));
        });
        Engine.AddScene("Shop", () => Helper(controller));
        Engine.AddScene("Settings", () => Helper(controller));
    }

    /// <summary>The GameController prefab with its loading screen and its four music objects.</summary>
    static GameController ControllerPrefab()
    {
        GameObject screen = Engine.MakePrefab("LoadingScreen");
        GameObject cover = Make("Black Cover", screen.transform, typeof(CanvasGroup), typeof(FadeCanvas));
        cover.GetComponent<CanvasGroup>().alpha = 0;
        GameObject panel = Make("Loading Screen", screen.transform, typeof(RectTransform));
        LoadingScreen loading = screen.AddComponent<LoadingScreen>();
        Set(loading, "m_blackScreenCover", cover.GetComponent<FadeCanvas>());
        Set(loading, "loadingScreen", panel);

        GameObject prefab = Engine.MakePrefab("GameController");
        prefab.AddComponent<AudioSource>().playOnAwake = false;
        GameController controller = prefab.AddComponent<GameController>();
        Set(controller, "LoadingScreen", loading);
        Set(controller, "MinLoadingTime", 1f);
        controller.GameMusic = Music("GameMusic");
        controller.World1Music = Music("World1Music");
        controller.World2Music = Music("World2Music");
        controller.World3Music = Music("World3Music");
        return controller;
    }

    static GameObject Music(string name)
    {
        AudioSource source = Engine.MakePrefab(name).AddComponent<AudioSource>();
        source.clip = Clip(name);
        return source.gameObject;
    }

    static void Level(GameController controller, GameObject catPrefab)
    {
        Common(controller).AddComponent<SmoothCamera2D>().enabled = false;
        int bounds = LayerMask.NameToLayer("Bounds");

        GameObject controllerObject = Make("LevelController", null, typeof(LevelController));
        LevelController level = controllerObject.GetComponent<LevelController>();
        level.Cats = new[] { catPrefab };

        GameObject mask = Make("Mask", null, typeof(GeneratePolygonCollider), typeof(MaskGenerator));
        mask.layer = bounds;
        MaskGenerator generator = mask.GetComponent<MaskGenerator>();
        generator.generator = mask.GetComponent<GeneratePolygonCollider>();
        generator.generator.boundsMaterial = new PhysicsMaterial2D { name = "Bounds" };
        generator.maskMaterial = new Material();
        GameObject lineTemplate = Make("Line Template", null, typeof(FastLineRenderer));
        lineTemplate.SetActive(false);
        level.levelBuilder = Make("LevelBuilder", null, typeof(LevelBuilder)).GetComponent<LevelBuilder>();
        level.levelBuilder.mg = generator;
        level.levelBuilder.LineRenderer = lineTemplate.GetComponent<FastLineRenderer>();

        GameObject hudObject = Make("LevelHud", null, typeof(AudioSource), typeof(LevelHud));
        LevelHud hud = level.levelHud = hudObject.GetComponent<LevelHud>();
        hud.PauseScreen = Make("Pause Screen", hudObject.transform, typeof(Animator), typeof(PauseScreen));
        hud.PauseScreen.GetComponent<PauseScreen>().levelText = Label("Level Text", hud.PauseScreen.transform);
        hud.PauseScreen.SetActive(false);
        hud.LevelController = controllerObject;
        hud.Stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            StarUI star = Make("Star " + (i + 1), hudObject.transform, typeof(Animator), typeof(StarUI)).GetComponent<StarUI>();
            star.ActiveStar = Make("Active Star", star.transform);
            star.InactiveStar = Make("Inactive Star", star.transform);
            hud.Stars[i] = star.gameObject;
        }
        hud.star1Collected = Clip("Star 1");
        hud.star2Collected = Clip("Star 2");
        hud.star3Collected = Clip("Star 3");
        GameObject fade = Make("Fade", hudObject.transform, typeof(CanvasGroup), typeof(FadeCanvas));
        fade.GetComponent<CanvasGroup>().alpha = 0;
        hud.fadeController = fade.GetComponent<FadeCanvas>();

        GameObject complete = Make("LevelCompleteScreen", null, typeof(Animator), typeof(AudioSource), typeof(LevelCompleteScreen));
        complete.GetComponent<AudioSource>().clip = Clip("Level Complete");
        complete.GetComponent<AudioSource>().playOnAwake = false;
        LevelCompleteScreen screen = complete.GetComponent<LevelCompleteScreen>();
        UILeveCompleteStar[] stars = new UILeveCompleteStar[3];
        for (int i = 0; i < 3; i++)
        {
            stars[i] = Make("Star " + (i + 1), complete.transform, typeof(UILeveCompleteStar)).GetComponent<UILeveCompleteStar>();
            stars[i].activeStar = Make("Active Star", stars[i].transform);
            stars[i].inactiveStar = Make("Inactive Star", stars[i].transform);
        }
        screen.Star1 = stars[0];
        screen.Star2 = stars[1];
        screen.Star3 = stars[2];
        screen.PlayButton = Make("Play Button", complete.transform, typeof(Button));
        screen.levelCompleteText = Label("Level Complete Text", complete.transform);
        screen.greatText = Label("Great Text", complete.transform);
        screen.adManager = Make("AdManager", null, typeof(AdManager)).GetComponent<AdManager>();
        complete.SetActive(false);
        level.LevelCompleteScreen = complete;

        level.WorldCompleteScreen = Make("WorldCompleteScreen", null, typeof(WorldCompleteScreen));
        level.WorldCompleteScreen.SetActive(false);
        level.TapToBeginCanvas = Make("TapToBegin", null, typeof(RectTransform), typeof(TapToStart));

        LevelBackground background = Make("Level Background", null, typeof(LevelBackground)).GetComponent<LevelBackground>();
        background.TopWall = Wall("Top Wall", background.transform, bounds, new Vector2(30, 1));
        background.BottomWall = Wall("Bottom Wall", background.transform, bounds, new Vector2(30, 1));
        background.LeftWall = Wall("Left Wall", background.transform, bounds, new Vector2(1, 20));
        background.RightWall = Wall("Right Wall", background.transform, bounds, new Vector2(1, 20));
    }

    /// <summary>A level button as Level Select and World Select hold it; n is the 1-based level number.</summary>
    static void LevelButton(int n, Transform parent)
    {
        GameObject button = Make("Level Button " + n, parent, typeof(RectTransform), typeof(LevelSelectButton), typeof(Button),
            typeof(TitleButton), typeof(AudioSource), typeof(UIButtonSound));
        button.GetComponent<UIButtonSound>().UpSound = Clip("Button Up");
        button.GetComponent<UIButtonSound>().DownSound = Clip("Button Down");
        LevelSelectButton select = button.GetComponent<LevelSelectButton>();
        select.levelNumber = n - 1;
        select.levelLabel = Label("Label", button.transform);
        select.offButton = Make("Off", button.transform);
        select.onButton = Make("On", button.transform);
        select.stars = new StarsLevelSelect[3];
        for (int i = 0; i < 3; i++)
        {
            StarsLevelSelect star = Make("Star " + (i + 1), button.transform, typeof(StarsLevelSelect)).GetComponent<StarsLevelSelect>();
            star.ActiveStar = Make("Active Star", star.transform);
            star.InactiveStar = Make("Inactive Star", star.transform);
            select.stars[i] = star;
        }
    }

    /// <summary>What every playing scene holds: the GameHelper, the main camera and the event system.</summary>
    static GameObject Common(GameController controller)
    {
        Helper(controller);
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraShake));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Make("EventSystem", null, typeof(EventSystem));
        return camera;
    }

    static void Helper(GameController controller)
    {
        Make("GameHelper", null, typeof(GameHelper)).GetComponent<GameHelper>().GameController = controller;
    }

    static GameObject Wall(string name, Transform parent, int layer, Vector2 size)
    {
        GameObject wall = Make(name, parent, typeof(BoxCollider2D));
        wall.layer = layer;
        wall.GetComponent<BoxCollider2D>().size = size;
        return wall;
    }

    /// <summary>A prefab registered under Resources "Prefabs/" + name.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = Engine.MakePrefab(name, "Prefabs/" + name);
        foreach (Type type in components) prefab.AddComponent(type);
        return prefab;
    }

    /// <summary>An object under parent (or a root), parented before its components are added.</summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static Text Label(string name, Transform parent) { return Make(name, parent, typeof(Text)).GetComponent<Text>(); }

    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>Sets a private [SerializeField] field, as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
