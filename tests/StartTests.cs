/*
 * Checks game start-up and the save file: platform choice by screen width, a single
 * GameController, kept preferences, and saving, loading and unlocking levels. Tests that need data
 * in place call Host.Launch for a folder, write prefs or a save, then boot with that folder. The
 * level list lives in the static savedLevels, which Save writes and Load reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    /// <summary>The save file: the one file the game writes in its data folder, named after its version.</summary>
    static string SaveFile { get { return Directory.GetFiles(Application.persistentDataPath, "*1.gd").Single(); } }

    [Fact]
    public void J1_StartTheGame()
    {
        Host.Boot();
        // At the default width of 1136 the 2x platform is chosen.
        Assert.Equal("2x", tk2dSystem.CurrentPlatform);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        GameController game = GameController.Instance;
        Assert.True(game.vibrate);
        Assert.Equal(40, SaveLoadController.savedLevels.Count);
        Assert.True(File.Exists(SaveFile));
        Assert.True(SaveLoadController.savedLevels[1].isLocked);

        game.LoadScene("World Select");
        Host.Run(3f);
        Assert.Equal("World Select", SceneManager.GetActiveScene().name);
        Assert.Same(game, GameController.Instance);
        Assert.NotNull(game.GetComponentInChildren<LoadingScreen>(true));
        foreach (string music in new[] { "GameMusic", "World1Music", "World2Music", "World3Music" })
            Assert.NotNull(GameObject.Find(music + "(Clone)"));

        // A copy of the controller must be gone after one frame, leaving the first as Instance.
        GameController second = Object.Instantiate(Host.Find<GameHelper>("GameHelper").GameController);
        Engine.Frame();
        Assert.False(second);
        Assert.Same(game, GameController.Instance);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));
    }

    [Fact]
    public void J1_PlatformByWidth_KeptVibrateChoice_ShortSavePadded_Level30FollowsLevel29()
    {
        string folder = Host.Launch();
        // A stored vibrate choice of 0 must survive boot, and the 31-level save unlocks only index
        // 29.
        PlayerPrefs.SetFloat("Version", 1);
        PlayerPrefs.SetInt("VIBRATE_SET", 1);
        PlayerPrefs.SetInt("VIBRATE", 0);
        PlayerPrefs.Save();
        for (int i = 0; i < 31; i++) SaveLoadController.savedLevels.Add(new Level { levelNumber = i, isLocked = i != 29 });
        SaveLoadController.Save();
        Screen.width = 320;
        // The width is restored even if boot throws, so later tests see 1136.
        try { Host.Boot(folder); }
        finally { Screen.width = 1136; }

        Assert.Equal("1x", tk2dSystem.CurrentPlatform);
        Assert.False(GameController.Instance.vibrate);
        // The save is padded to 40 levels, with levelNumber equal to the index. Index 30 was saved
        // locked but opens because index 29 is open; index 31 stays locked.
        Assert.Equal(40, SaveLoadController.savedLevels.Count);
        Assert.Equal(39, SaveLoadController.savedLevels[39].levelNumber);
        Assert.False(SaveLoadController.savedLevels[30].isLocked);
        Assert.True(SaveLoadController.savedLevels[31].isLocked);
    }

    [Fact]
    public void J4_UnlockByUrlAction()
    {
        Host.Boot();
        // The request is applied on the next boot from the same folder, which also clears the
        // flag.
        GameController.Instance.UnlockLevels("unlock");
        Host.Boot(Application.persistentDataPath);
        Assert.DoesNotContain(SaveLoadController.savedLevels, l => l.isLocked);
        Assert.Equal(0, PlayerPrefs.GetInt("UNLOCK_LEVELS"));
    }

    [Fact]
    public void J2_KeepProgress()
    {
        Host.Launch();
        SaveLoadController.Reset();
        Assert.Equal(40, SaveLoadController.savedLevels.Count);
        Assert.Contains("<ArrayOfLevel", File.ReadAllText(SaveFile));
        SaveLoadController.savedLevels[3].collectedStars = 2;
        SaveLoadController.savedLevels[3].isLocked = false;
        SaveLoadController.Save();

        // An empty list forces Load to bring the stars and locks back from disk.
        SaveLoadController.savedLevels = new List<Level>();
        SaveLoadController.Load();
        Assert.Equal(40, SaveLoadController.savedLevels.Count);
        Assert.Equal(2, SaveLoadController.savedLevels[3].collectedStars);
        Assert.False(SaveLoadController.savedLevels[3].isLocked);
        Assert.True(SaveLoadController.savedLevels[4].isLocked);

        SaveLoadController.UnlockLevels();
        Assert.DoesNotContain(SaveLoadController.savedLevels, l => l.isLocked);
    }

    [Fact]
    public void J2_MissingOrMalformedFileKeepsTheList()
    {
        Host.Launch();
        List<Level> before = SaveLoadController.savedLevels = new List<Level> { new Level(), new Level() };
        SaveLoadController.Load();
        // Without a file, Load keeps the same list instance; truncated XML must leave it too.
        Assert.Same(before, SaveLoadController.savedLevels);

        SaveLoadController.Save();
        File.WriteAllText(SaveFile, "<ArrayOfLevel><Level>");
        SaveLoadController.Load();
        Assert.Same(before, SaveLoadController.savedLevels);
    }
}
