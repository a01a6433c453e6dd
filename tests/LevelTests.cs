// Build a level (J9), complete it (J11), collect stars (J15).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DigitalRuby.FastLineRenderer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays levels booted from the game's scenes, then reads the level XML, the saved progress and the
/// log to check what the builder, the level-complete screen and the save controller produced.
/// </summary>
public class LevelTests
{
    static LevelController Load(int n)
    {
        // CurrentLevel is set before LoadScene so the scene builds level n. 3 s of frames let
        // loading finish before the controller is looked up.
        GameController.Instance.CurrentLevel = n;
        GameController.Instance.LoadScene("Level");
        Host.Run(3f);
        return Host.Find<LevelController>("LevelController");
    }

    /// <summary>
    /// Only x and y are compared; converting to Vector2 drops z.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual) { Assert.True(Vector2.Distance(expected, actual) < 1e-4f, expected + " vs " + actual); }

    /// <summary>
    /// float.Parse follows the current culture, so callers parse only while the test's own culture
    /// is current.
    /// </summary>
    static Vector2 Point(string x, string y) { return new Vector2(float.Parse(x), float.Parse(y)); }

    static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    /// <summary>
    /// The first cat receives a collision from the first player, which completes the level.
    /// </summary>
    static void HitCat() { Tagged("Cat")[0].SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Player")[0], Vector2.zero)); }

    static Level Saved(int n)
    {
        // Clearing the list before Load means the result reflects only what was written to
        // storage.
        SaveLoadController.savedLevels = new List<Level>();
        SaveLoadController.Load();
        return SaveLoadController.savedLevels[n];
    }

    /// <summary>
    /// Splits 0xRRGGBB into bytes; each byte cast keeps the low 8 bits of its shift.
    /// </summary>
    static Color Hex(int rgb) { return new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255); }

    static Color Outline() { return Host.Find<FastLineRenderer>("OutlineLineCreated").Lines[0].Color; }

    // The open animation's event, then each star's end event while the animator plays that star.
    static int ShownStars(LevelController lc)
    {
        LevelCompleteScreen s = lc.LevelCompleteScreen.GetComponent<LevelCompleteScreen>();
        s.LevelCompleteHasDisplayed();
        Animator a = s.GetComponent<Animator>();
        for (int k = 1; k <= 3 && a.state == "Star " + k; k++) s.SendMessage("Start" + k + "Active");
        // Counts the stars whose active image ended up shown.
        return new[] { s.Star1, s.Star2, s.Star3 }.Count(x => x.activeStar.activeSelf);
    }

    [Fact]
    public void J9_BuildALevel()
    {
        Host.Boot();
        // A decimal-comma culture is current only while the level loads. The built positions must
        // still match the points parsed after the culture is restored, so the builder's parsing
        // must not depend on the culture.
        CultureInfo culture = CultureInfo.CurrentCulture, decimalComma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        decimalComma.NumberFormat.NumberDecimalSeparator = ",";
        decimalComma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = decimalComma;
        Load(9);
        CultureInfo.CurrentCulture = culture;
        DeserializedLevels.Level xml = XmlIO.LoadXml<DeserializedLevels>("Levels").levels[9];
        Transform items = GameObject.Find(LevelBuilder.xmlItemsGOName).transform;
        // Items are expected in XML order, named with "(Clone)" and at their XML positions. Item
        // 0's position is the player's.
        Assert.Equal(xml.items.Length, items.childCount);
        for (int i = 0; i < xml.items.Length; i++)
        {
            Assert.Equal(xml.items[i].prefab + "(Clone)", items.GetChild(i).name);
            Near(Point(xml.items[i].x, xml.items[i].y), items.GetChild(i).position);
        }
        Near(Point(xml.items[0].x, xml.items[0].y), Tagged("Player").Single().transform.position);
        Transform bg = GameObject.Find("Background-Objects").transform;
        Assert.Equal(xml.backgroundObjects.Length, bg.childCount);
        Assert.Equal(float.Parse(xml.backgroundObjects[0].y), bg.GetChild(0).position.y, 4);

        Vector2[] pts = xml.points.Select(p => Point(p.x, p.y)).ToArray();
        int n = pts.Length;
        GameObject[] points = Tagged("MaskPoint");
        Assert.Equal(n, points.Length);
        Mesh mesh = Host.Find<MeshFilter>("Mask").mesh;
        EdgeCollider2D edge = GameObject.Find("Mask").GetComponents<EdgeCollider2D>().Single();
        List<FastLineRenderer.Line> lines = Host.Find<FastLineRenderer>("OutlineLineCreated").Lines;
        Assert.Equal(n, mesh.vertices.Length);
        // n points triangulate into n - 2 triangles of 3 indices each. The edge collider repeats
        // the first point to close the loop, giving n + 1 points.
        Assert.Equal(3 * (n - 2), mesh.triangles.Length);
        Assert.Equal(n + 1, edge.points.Length);
        Assert.Equal(edge.points[0], edge.points[n]);
        for (int i = 0; i < n; i++)
        {
            Near(pts[i], points[i].transform.position);
            Near(pts[i], mesh.vertices[i]);
            Near(pts[i], edge.points[i]);
            Near(pts[i], lines[i].Start);
            // Line i runs from point i to point i + 1, and the last line wraps to point 0.
            Near(pts[(i + 1) % n], lines[i].End);
        }
        Assert.All(lines, l => Assert.Equal(Hex(0xeab8fd), l.Color));

        GameObject cat = Tagged("Cat")[0], outline = GameObject.Find("OutlineLineCreated");
        // A reset contact rebuilds the level within 0.6 s: the old cat and outline are replaced,
        // with one player and the same number of mask points.
        new GameObject("Reset").AddComponent<ResetOnContact>().SendMessage("OnCollisionEnter2D", new Collision2D(Tagged("Player")[0], Vector2.zero));
        Host.Run(0.6f);
        Assert.Single(Tagged("Player"));
        Assert.False(cat);
        Assert.False(outline);
        Assert.Single(Tagged("Cat"));
        Assert.Equal(n, Tagged("MaskPoint").Length);
        Object.DestroyImmediate(GameObject.Find("OutlineLineCreated"));
        Assert.False(GameObject.Find("OutlineLineCreated"));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));
    }

    [Fact]
    public void J9_Rules_IndexPastFile_MissingPrefab_WorldColours()
    {
        Host.Boot();
        LevelController lc = Load(9);
        GameObject items = GameObject.Find(LevelBuilder.xmlItemsGOName);
        // Level 40 is past the file, so GenerateItems returns false, logs an error and leaves the
        // items object in place.
        Assert.False(lc.levelBuilder.GenerateItems(40));
        Assert.Contains("Error: Level 40 is not available!!", Debug.lines);
        Assert.Same(items, GameObject.Find(LevelBuilder.xmlItemsGOName));
        Assert.Equal(6, Tagged("MaskPoint").Length);

        // One outline colour per world. World 0 is loaded as level 9 and world w as w × 10, i.e.
        // 10, 20 and 30.
        int[] colours = { 0xeab8fd, 0xfecacb, 0x8b8dd4, 0xd98551 };
        for (int w = 0; w < 4; w++)
        {
            Load(w == 0 ? 9 : w * 10);
            Assert.Equal(Hex(colours[w]), Outline());
        }

        // After a fresh launch only MaskPoint and DoodleSpawn are registered, so level 0's Cat is
        // missing. The build still succeeds, logs the missing prefab and places only the spawn.
        Host.Launch();
        Engine.MakePrefab("MaskPoint", "Prefabs/MaskPoint").tag = "MaskPoint";
        Engine.MakePrefab("DoodleSpawn", "Prefabs/DoodleSpawn");
        LevelBuilder builder = null;
        Host.Scene(() =>
        {
            builder = new GameObject("LevelBuilder").AddComponent<LevelBuilder>();
            builder.mg = new GameObject("Mask").AddComponent<MaskGenerator>();
        });
        Assert.True(builder.GenerateItems(0));
        Assert.Contains("Error: Prefab \"Cat\" does not exists.", Debug.lines);
        Assert.Equal("DoodleSpawn(Clone)", GameObject.Find(LevelBuilder.xmlItemsGOName).transform.GetChild(0).name);
        Assert.Equal(1, GameObject.Find(LevelBuilder.xmlItemsGOName).transform.childCount);
        Assert.Equal(4, Tagged("MaskPoint").Length);
        // Four mask points give 2 triangles, i.e. 6 indices.
        Assert.Equal(6, Host.Find<MeshFilter>("Mask").mesh.triangles.Length);
    }

    [Fact]
    public void Triangulator_ConcavePolygonBothWindings()
    {
        // A U shape of area 9 - 2 = 7. Both windings must give 6 triangles whose centroids lie
        // inside the polygon and whose areas sum to 7.
        Vector2[] u = { new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 3), new Vector2(2, 3), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 3), new Vector2(0, 3) };
        foreach (Vector2[] poly in new[] { u, u.Reverse().ToArray() })
        {
            int[] t = new Triangulator(poly).Triangulate();
            Assert.Equal(3 * (poly.Length - 2), t.Length);
            float area = 0;
            for (int i = 0; i < t.Length; i += 3)
            {
                Vector2 a = poly[t[i]], b = poly[t[i + 1]], c = poly[t[i + 2]];
                // Half the absolute cross product of two edges is the triangle's area.
                area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
                Vector2 m = (a + b + c) / 3;
                bool inside = false;
                // Even-odd ray cast towards +x: each edge that straddles the centroid's y and
                // crosses to its right flips inside.
                for (int j = 0, k = poly.Length - 1; j < poly.Length; k = j++)
                    if ((poly[j].y > m.y) != (poly[k].y > m.y) && m.x < poly[k].x + (m.y - poly[k].y) * (poly[j].x - poly[k].x) / (poly[j].y - poly[k].y))
                        inside = !inside;
                Assert.True(inside, "centre " + m + " outside");
            }
            Assert.Equal(7f, area, 4);
        }
    }

    [Fact]
    public void J11_CompleteALevel()
    {
        Host.Boot();
        // Index 9 already has 1 saved star. After the cat is hit, the screen appears between 0.48
        // s and 0.52 s.
        SaveLoadController.savedLevels[9].collectedStars = 1;
        LevelController lc = Load(9);
        HitCat();
        Host.Run(0.48f);
        Assert.False(lc.LevelCompleteScreen.activeSelf);
        Host.Run(0.04f);
        Assert.True(lc.LevelCompleteScreen.activeSelf);
        LevelCompleteScreen s = lc.LevelCompleteScreen.GetComponent<LevelCompleteScreen>();
        // Reads the private wordList by reflection, to check that the heading is taken from it.
        string[] words = (string[])typeof(LevelCompleteScreen).GetField("wordList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(s);
        Assert.Contains(s.greatText.text, words);
        // Index 9 is shown to the player as level 10.
        Assert.Equal("Level 10 Complete", s.levelCompleteText.text);
        // No stars were collected and none are shown, yet the saved count stays 1. This level and
        // the next are unlocked.
        Assert.Equal(0, ShownStars(lc));
        Level saved = Saved(9);
        Assert.False(saved.isLocked);
        Assert.False(SaveLoadController.savedLevels[10].isLocked);
        Assert.Equal(1, saved.collectedStars);

        // Completing index 39 loads the "Game Complete" scene.
        Load(39);
        HitCat();
        Host.Run(3f);
        Assert.Equal("Game Complete", SceneManager.GetActiveScene().name);
        Assert.False(Saved(39).isLocked);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));
    }

    [Fact]
    public void J15_CollectStars()
    {
        Host.Boot();
        LevelController lc = Load(3);
        LevelHud hud = lc.levelHud;
        AudioSource audio = hud.GetComponent<AudioSource>();
        hud.StarCollected();
        hud.StarCollected();
        // Two collections play the first two collect sounds in order and put the first two HUD
        // stars in StarUI.
        Assert.Equal(new[] { hud.star1Collected, hud.star2Collected }, audio.played.Skip(audio.played.Count - 2));
        Assert.Equal(new[] { "StarUI", "StarUI" }, hud.Stars.Take(2).Select(x => x.GetComponent<Animator>().state));
        Assert.NotEqual("StarUI", hud.Stars[2].GetComponent<Animator>().state);
        HitCat();
        Host.Run(0.52f);
        Assert.Equal(2, ShownStars(lc));
        Assert.Equal(2, Saved(3).collectedStars);

        // A replay with one star shows 1, while the saved count stays 2.
        lc.LevelCompleteScreen.GetComponent<LevelCompleteScreen>().ReplayLevel();
        Host.Run(3f);
        lc = Host.Find<LevelController>("LevelController");
        lc.levelHud.StarCollected();
        HitCat();
        Host.Run(0.52f);
        Assert.Equal(1, ShownStars(lc));
        Assert.Equal(2, Saved(3).collectedStars);
    }
}
