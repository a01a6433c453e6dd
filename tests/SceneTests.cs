/*
 * Drives the game's scenes through the test host and checks menus, loading, music, share links,
 * ads and the pause screen. Each fact boots the host, then changes scene through Load, which runs
 * an action, steps 2.5 seconds of frames and checks that the scene was rebuilt. The helpers read
 * recorded state: Application.openedURLs for links, Analytics.events for reviews,
 * Advertisement.shown for ads and Debug.lines for the log. CurrentLevel and savedLevels count from
 * zero, while button names and texts count from one.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    static GameController Game { get { return GameController.Instance; } }
    static string Active { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Runs act (default: LoadScene(scene)) and the frames of a load; the scene was rebuilt, the loading screen gone.</summary>
    static void Load(string scene, Action act = null)
    {
        // Found before the action so the assertion below proves that the old scene's GameHelper
        // was destroyed; a destroyed object converts to false.
        GameObject helper = GameObject.Find("GameHelper");
        (act ?? (() => Game.LoadScene(scene)))();
        Host.Run(2.5f);
        Assert.False(helper);
        Assert.Equal(scene, Active);
        Assert.Null(GameObject.Find("Loading Screen"));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));
    }

    static void Music(string on)
    {
        // Exactly the named track must be at volume 0.5, and the other three must be at 0.
        foreach (string m in new[] { "GameMusic", "World1Music", "World2Music", "World3Music" })
            Assert.Equal(m == on ? 0.5f : 0f, Host.Find<AudioSource>(m + "(Clone)").volume);
    }

    /// <summary>The text of the last tweet; the URL holds only escaped characters.</summary>
    static string Tweeted(string url = null)
    {
        url = url ?? Application.openedURLs[^1];
        Assert.Matches(@"^http://twitter\.com/intent/tweet\?text=[\w%+.\-]*&lang=en$", url);
        return WebUtility.UrlDecode(url.Substring(37, url.Length - 45));
    }

    static void Reviewed(Action review)
    {
        // The count is taken first, so index n is the event that the review call adds.
        int n = Analytics.events.Count;
        review();
        Assert.Equal("reviewApp", Analytics.events[n].Key);
        Assert.Equal(Application.openedURLs[^1], Analytics.events[n].Value["reviewLink"]);
    }

    static void Click(GameObject go)
    {
        // Calls every click handler on the object directly, so no raycast is needed.
        foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    [Fact]
    public void J3_TitleScreen()
    {
        Host.Boot();
        Music("GameMusic");
        Title title = Host.Find<Title>("Title");
        // Escape and joystick button 1 must request quit, and joystick button 0 must not.
        foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.JoystickButton1, KeyCode.JoystickButton0 })
        {
            Application.quitRequested = false;
            Engine.PressKey(key);
            Engine.Frame();
            Assert.Equal(key != KeyCode.JoystickButton0, Application.quitRequested);
        }
        Reviewed(title.ReviewGame);
        title.Contact();
        Assert.Matches(@"^mailto:contact@studio\.example\?subject=\w+%20Contact&body=Hello%21%0A%0AI%27d%20like%20", Application.openedURLs[^1]);
        Assert.DoesNotContain("+", Application.openedURLs[^1]);
        title.Tweet();
        Assert.EndsWith("!  It's Fun!", Tweeted());

        // The next load applies the preference: it unlocks every level and resets the value to 0,
        // so the relock below survives a reload.
        PlayerPrefs.SetInt("UNLOCK_LEVELS", 1);
        Load("Title");
        Assert.DoesNotContain(SaveLoadController.savedLevels, l => l.isLocked);
        Assert.Equal(0, PlayerPrefs.GetInt("UNLOCK_LEVELS"));
        SaveLoadController.savedLevels[5].isLocked = true;
        SaveLoadController.Save();
        Load("Title");
        Assert.True(SaveLoadController.savedLevels[5].isLocked);

        Load("Shop", title.GoToShop);
        Assert.Equal("Title", Game.LastLevelName);
        // Cleared so the next check proves that GoToSettings sets the value itself.
        Game.LastLevelName = null;
        Load("Settings", title.GoToSettings);
        Assert.Equal("Title", Game.LastLevelName);
        Load("Level Select", title.Play);
    }

    [Fact]
    public void J5_WorldSelect()
    {
        Host.Boot();
        // Level index 23 is button 24, which must be selected, and title music must replace the
        // level music.
        Game.CurrentLevel = 23;
        Game.PlayLevelMusic();
        Load("World Select");
        Music("GameMusic");
        GameObject button = GameObject.Find("Level Button 24");
        Assert.Same(button, EventSystem.current.currentSelectedGameObject);
        float page = button.transform.parent.GetComponent<RectTransform>().anchoredPosition.x;
        // The content's x plus the page's x must equal 300; a page at 600 puts the content at
        // -300.
        Assert.Equal(300 - page, Host.Find<RectTransform>("Scroll View Content").anchoredPosition.x);

        WorldSelect select = Host.Find<WorldSelect>("World Select");
        Load("Shop", select.Shop);
        Assert.Equal("World Select", Game.LastLevelName);
        Load("Title", select.Back);
        Load("World Select");
        Load("Title", () => Engine.PressKey(KeyCode.Escape));
    }

    [Fact]
    public void J6_LevelSelect()
    {
        Host.Boot();
        var levels = SaveLoadController.savedLevels;
        levels[9].collectedStars = levels[10].collectedStars = 3;
        levels[12].collectedStars = 2;
        levels[12].isLocked = false;
        levels[20].collectedStars = 1;
        Game.CurrentLevel = 15;
        Load("Level Select");
        LevelSelect select = Host.Find<LevelSelect>("Level Select");
        for (int w = 0; w < 4; w++) Assert.Equal(w == 1, select.LevelBGs[w].activeSelf);
        // Only the current world counts: index 15 is in world 2 (indices 10 to 19), so the stars
        // are 3 at index 10 plus 2 at index 12, out of 10 levels times 3. Indices 9 and 20 fall
        // outside.
        Assert.Equal("5/30", select.totalStarText.text);

        for (int n = 1; n <= 40; n++)
        {
            LevelSelectButton b = Host.Find<LevelSelectButton>("Level Button " + n);
            // Button n is level index n - 1. The first level is always open; only open buttons
            // carry the click, sound and audio components.
            bool open = n == 1 || !levels[n - 1].isLocked;
            Assert.Equal(n.ToString(), b.levelLabel.text);
            for (int i = 0; i < 3; i++) Assert.Equal(i < levels[n - 1].collectedStars, b.stars[i].ActiveStar.activeSelf);
            Assert.Equal(open, b.onButton.activeSelf);
            Assert.Equal(!open, b.offButton.activeSelf);
            Assert.Equal(open, b.GetComponent<TitleButton>() && b.GetComponent<UIButtonSound>() && b.GetComponent<AudioSource>());
        }

        PaginationArrow arrow = Host.Find<PaginationArrow>("Pagination Arrow");
        foreach (bool on in new[] { false, true })
        {
            arrow.GetComponent<Toggle>().isOn = on;
            Engine.Frame();
            Assert.Equal(on, arrow.arrow.activeSelf);
        }

        // Button 12 is index 11, still locked, so neither the scene nor CurrentLevel changes.
        // Button 13 is index 12, unlocked above.
        Click(GameObject.Find("Level Button 12"));
        Host.Run(2.5f);
        Assert.Equal("Level Select", Active);
        Assert.Equal(15, Game.CurrentLevel);
        Load("Level", () => Click(GameObject.Find("Level Button 13")));
        Assert.Equal(12, Game.CurrentLevel);
    }

    [Fact]
    public void J7_ChangeSceneBehindTheLoadingScreen()
    {
        Host.Boot();
        // A 3-second minimum keeps every phase of the load apart in the log.
        Scenes.Set(Game, "MinLoadingTime", 3f);
        CanvasGroup cover = Host.Find<CanvasGroup>("Black Cover");
        GameObject panel = cover.transform.parent.GetChild(1).gameObject;
        Assert.Equal("Loading Screen", panel.name);
        float done = 0, loaded = 0, last = cover.alpha;
        IEnumerator Watch()
        {
            yield return Game.StartCoroutine(Game.LoadSceneAsync("World Select"));
            done = Time.time;
        }
        Time.timeScale = 0;
        Game.StartCoroutine(Watch());

        // + and - the cover's way; S and H the loading screen shown and hidden; L the scene loaded; D the load done.
        string log = "", scene = Active;
        char way = ' ';
        for (int f = 0; f < 250; f++)
        {
            Engine.Frame();
            // A letter is added only when the panel differs from its last logged state; with
            // neither letter logged, both indices are -1, meaning hidden.
            if (panel.activeSelf != (log.LastIndexOf('S') > log.LastIndexOf('H'))) log += panel.activeSelf ? "S" : "H";
            if (Active != scene)
            {
                log += "L";
                scene = Active;
                loaded = Time.time;
            }
            if (done > 0 && !log.Contains('D')) log += "D";
            // An unchanged alpha keeps the previous direction, so only real turns of the fade are
            // logged.
            char now = cover.alpha > last ? '+' : cover.alpha < last ? '-' : way;
            if (now != way) log += way = now;
            last = cover.alpha;
        }
        // Order: cover fades in, loading screen shows, cover fades out, scene switches, cover
        // fades in, loading screen hides, cover fades out, then the coroutine ends.
        Assert.Equal("+S-L+H-D", log);
        Assert.Equal("World Select", scene);
        // The coroutine must end the minimum loading time after the switch, at most 50 ms later.
        Assert.InRange(done - loaded, 3f - 1e-3f, 3.05f);
        Assert.Equal(0, cover.alpha);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J8_Music()
    {
        Host.Boot();
        // The pairs sit on the edges of the ranges 10 to 19 and 20 onward.
        foreach ((int level, string track) in new[] { (9, "World1Music"), (10, "World2Music"), (19, "World2Music"), (20, "World3Music"), (39, "World3Music") })
        {
            Game.CurrentLevel = level;
            Game.PlayLevelMusic();
            Music(track);
        }
        Game.PlayTitleMusic();
        Music("GameMusic");
        AudioClip clip = AudioClip.Create("Other", 1, 1, 1, false);
        Game.ChangeMusic(clip);
        AudioSource title = Host.Find<AudioSource>("GameMusic(Clone)");
        Assert.Same(clip, title.clip);
        Assert.Same(clip, title.played[^1]);
        Assert.True(title.isPlaying);
    }

    static LevelCompleteScreen Screen()
    {
        return GameObject.Find("LevelController").GetComponent<LevelController>().LevelCompleteScreen.GetComponent<LevelCompleteScreen>();
    }

    [Fact]
    public void J12_ResultScreenActions()
    {
        Host.Boot();
        // With levelsPlayed at 4, three Next presses must show exactly one ad, on the second
        // press.
        PlayerPrefs.SetInt("levelsPlayed", 4);
        Game.CurrentLevel = 3;
        Load("Level");
        Load("Level", Screen().NextButtonAction);
        Assert.Equal(4, Game.CurrentLevel);
        Assert.Equal(0, Advertisement.shown);
        Load("Level", Screen().NextButtonAction);
        Assert.Equal(5, Game.CurrentLevel);
        Assert.Equal(1, Advertisement.shown);
        Load("Level", Screen().NextButtonAction);
        Assert.Equal(6, Game.CurrentLevel);
        Assert.Equal(1, Advertisement.shown);

        LevelCompleteScreen screen = Screen();
        screen.ShowStars(2);
        screen.Tweet();
        Assert.StartsWith("I beat level 7 in ", Tweeted());
        Reviewed(screen.ReviewGame);
        Load("Level", screen.ReplayLevel);
        Assert.Equal(6, Game.CurrentLevel);
        Load("Level Select", screen.LevelSelect);
        Load("Title", screen.MainMenu);
        Load("Shop", screen.GoToShop);
        // Leaving from the result screen records World Select, not Level, as the last scene.
        Assert.Equal("World Select", Game.LastLevelName);
    }

    [Fact]
    public void J13_ShowAnAd()
    {
        Host.Launch();
        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        int calls = 0;
        // The delegate runs once for the show call and once each for Skipped and Failed, giving 3.
        ads.adCompleteDelegate = () => calls++;
        ads.ShowAd();
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(1, calls);
        ads.SendMessage("HandleShowResult", ShowResult.Skipped);
        ads.SendMessage("HandleShowResult", ShowResult.Failed);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void J14_Pause()
    {
        Host.Boot();
        Game.CurrentLevel = 6;
        Load("Level");
        LevelHud hud = Host.Find<LevelHud>("LevelHud");
        PauseScreen pause = hud.PauseScreen.GetComponent<PauseScreen>();
        // Escape and the HUD button must both pause; CloseComplete must restore time and hide the
        // screen.
        foreach (Action open in new Action[] { () => Engine.PressKey(KeyCode.Escape), hud.ShowPausePanel })
        {
            open();
            Engine.Frame();
            Engine.Frame();
            Assert.Equal(0, Time.timeScale);
            Assert.True(pause.gameObject.activeSelf);
            Assert.Equal("Pause Screen Open", pause.GetComponent<Animator>().state);
            Assert.Equal("Level 7", pause.levelText.text);
            pause.SendMessage("CloseComplete");
            Assert.Equal(1, Time.timeScale);
            Assert.False(pause.gameObject.activeSelf);
        }

        for (int i = 0; i < 30; i++) pause.Tweet();
        // Every URL opened here must be a tweet link, and thirty tweets must give exactly three
        // texts.
        Assert.Equal(3, Application.openedURLs.Select(Tweeted).Distinct().Count());

        Load("Level", pause.Replay);
        Load("Level Select", pause.LevelSelect);
        Load("Title", pause.MainMenu);
        Load("World Select", pause.WorldSelect);
    }

    [Fact]
    public void J16_EndScreens()
    {
        Host.Boot();
        Load("Level");
        WorldCompleteScreen world = GameObject.Find("LevelController").GetComponent<LevelController>().WorldCompleteScreen.GetComponent<WorldCompleteScreen>();
        Load("Game Complete");
        Music("GameMusic");
        GameComplete end = Host.Find<GameComplete>("Game Complete");
        end.Tweet();
        Assert.StartsWith("I saved the world from Zombie Cats!", Tweeted());
        Reviewed(end.Rate);
        Load("Title", end.GoToMainMenu);
        Load("Level Select", end.GoToLevelSelect);
        Load("World Select", world.WorldSelect);
    }
}
