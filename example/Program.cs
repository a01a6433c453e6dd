// The example host: plays the engine's part with the stand-in (stubs/UnityEngine) and plays the game as a
// player would: launch scene, title, level select, level N, its result screen and into the next level.
// Usage: dotnet run --project example -- [level N, 1-based, default 1] [data folder]; the data folder (save
// and PlayerPrefs) is the second argument, else $GAME_DATA, else ./game-data, so a later run continues.
using System;
using System.Collections.Generic;
using System.IO;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main(string[] args)
    {
        int n = args.Length > 0 ? int.Parse(args[0]) : 1;
        string folder = args.Length > 1 ? args[1]
            : Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "game-data");
        Console.WriteLine("Data folder: " + Path.GetFullPath(folder) + "; level " + n);
        Engine.Launch(folder);
        Scenes.Register();
        SceneManager.LoadScene(0);

        Wait("the title", () => Ready("Title") && GameController.Instance);
        Report("title");
        GameObject.Find("Title").GetComponent<Title>().Play();
        Wait("level select", () => Ready("Level Select"));
        Report("level select");

        GameObject button = GameObject.Find("Level Button " + n);
        if (!button) return Fail("there is no button for level " + n);
        Click(button);
        if (!WaitFor(() => SceneManager.GetActiveScene().name == "Level", 3f))
        {
            Console.WriteLine("Level " + n + " is locked: its button does nothing.");
            Report("locked");
            return 0;
        }
        Wait("level " + n, () => Ready("Level") && GameObject.FindGameObjectWithTag("Player"));
        Report("level " + n);

        // The stand-in has no gravity nor collisions: the doodle runs straight, and the host reports the contact
        // once it reaches the cat's place, as the physics engine would.
        GameObject doodle = GameObject.FindGameObjectWithTag("Player"), cat = GameObject.FindGameObjectWithTag("Cat");
        Rigidbody2D body = doodle.GetComponent<Rigidbody2D>();
        Tap();
        GameObject.Find("TapToBegin").GetComponent<TapToStart>().Deactivate();
        Wait("the doodle to run", () => body.velocity.x != 0);
        Report("tap: the doodle runs at " + body.velocity.x);
        Tap();
        Engine.Frame(0.02f);
        Report(body.velocity.y > 0 ? "tap: the doodle jumps" : "tap: no jump (not touching a floor or wall)");
        Wait("the doodle to reach the cat", () => Mathf.Abs(doodle.transform.position.x - cat.transform.position.x) < 0.3f);
        LevelController level = GameObject.Find("LevelController").GetComponent<LevelController>();
        cat.SendMessage("OnCollisionEnter2D", new Collision2D(doodle, doodle.transform.position));
        Report("the doodle hits the cat");

        Wait("the result screen", () => level.LevelCompleteScreen.activeSelf || Ready("Game Complete"));
        if (Ready("Game Complete"))
        {
            Report("game complete");
            return 0;
        }
        LevelCompleteScreen screen = level.LevelCompleteScreen.GetComponent<LevelCompleteScreen>();
        screen.LevelCompleteHasDisplayed(); // the open animation's event
        Report("result screen: \"" + screen.greatText.text + "\" \"" + screen.levelCompleteText.text + "\"");
        screen.NextButtonAction();
        Wait("the next level", () => !level && Ready("Level") && GameObject.FindGameObjectWithTag("Player"));
        Report("next level");
        return 0;
    }

    /// <summary>The scene is active, the loading screen has gone and its black cover has faded out.</summary>
    static bool Ready(string scene)
    {
        GameObject cover = GameObject.Find("Black Cover");
        return SceneManager.GetActiveScene().name == scene && !GameObject.Find("Loading Screen")
            && (!cover || cover.GetComponent<CanvasGroup>().alpha == 0);
    }

    /// <summary>Runs frames until the condition holds (then one more, so new scripts start), at most seconds of game time.</summary>
    static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Engine.Frame(0.02f);
            if (condition())
            {
                Engine.Frame(0.02f);
                return true;
            }
        }
        return false;
    }

    static void Wait(string what, Func<bool> condition)
    {
        if (!WaitFor(condition, 10f)) Environment.Exit(Fail("waited 10 s for " + what + ", it never came"));
    }

    static int Fail(string message)
    {
        Console.WriteLine("FAILED: " + message + " (scene \"" + SceneManager.GetActiveScene().name + "\")");
        return 1;
    }

    /// <summary>A touch as the touch library raises it.</summary>
    static void Tap()
    {
        if (EasyTouch.On_TouchStart != null)
            EasyTouch.On_TouchStart(new Gesture { position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
    }

    /// <summary>A press and release on the button, as the event system would send it.</summary>
    static void Click(GameObject button)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerDownHandler h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (IPointerUpHandler h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (IPointerClickHandler h in button.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
    }

    /// <summary>The active scene and one line of state; level 1 always counts as open, as level select treats it.</summary>
    static void Report(string step)
    {
        List<Level> levels = SaveLoadController.savedLevels;
        int current = GameController.Instance ? GameController.Instance.CurrentLevel : 0;
        List<string> open = new List<string>();
        for (int i = 0, j; i < levels.Count; i = j + 1)
        {
            for (j = i; j < levels.Count && (j == 0 || !levels[j].isLocked); j++) { }
            if (j > i) open.Add(j - 1 > i ? (i + 1) + "-" + j : j.ToString());
        }
        Console.WriteLine("== " + step + " | scene \"" + SceneManager.GetActiveScene().name + "\" | CurrentLevel " + current + " (level " + (current + 1) + ")"
            + ", stars " + (current < levels.Count ? levels[current].collectedStars.ToString() : "-")
            + ", unlocked: " + (open.Count > 0 ? string.Join(", ", open) : "none"));
    }
}
