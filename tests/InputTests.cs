/*
 * Drives the game's touch, drag, swipe and pointer handling by raising EasyTouch's static events
 * and calling the UI handler interfaces directly, then checks the velocities, positions, scales
 * and GUI matrices that follow. Tests either boot the game and load Level, or launch bare and
 * build a scene through Host.Scene, which loads the built scene and runs two frames so its scripts
 * start. Touch raises On_TouchStart with an optional picked object, and does nothing while no
 * handler is subscribed. The engine world is static and shared, so Host resets it at the start of
 * every test and tests run one at a time.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InputTests
{
    /// <summary>
    /// Passes when the distance is under the tolerance. On failure the message shows the actual x
    /// and y.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, actual.x + ", " + actual.y);
    }

    static void Touch(GameObject picked = null) { EasyTouch.On_TouchStart?.Invoke(new Gesture { pickedObject = picked }); }

    /// <summary>
    /// The child sits at local (0, y), so its world position follows the parent.
    /// </summary>
    static GameObject Kid(GameObject parent, string name, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(0, y);
        return go;
    }

    /// <summary>The doodle the Level scene spawns on level 1, away from the origin; its eyes start hidden and
    /// facing left.</summary>
    static Transform Doodle()
    {
        Host.Boot();
        // The eyes are child 1 of the prefab's doodle. Editing the prefab before Level loads means
        // the spawned doodle copies that state.
        Transform eyes = ((GameObject)Resources.Load("Prefabs/DoodleSpawn")).GetComponent<DoodleSpawn>().Doodle.transform.GetChild(1);
        eyes.gameObject.SetActive(false);
        eyes.localScale = new Vector3(-1, 1, 1);
        SceneManager.LoadScene("Level");
        Host.Run(0.04f);
        return GameObject.FindGameObjectWithTag("Doodle").transform;
    }

    [Fact]
    public void J10_MoveTheDoodle()
    {
        // The glow is added 0.3 below the doodle root and is expected to stay about 0.3 below the
        // body after it moves.
        Transform doodle = Doodle(), body = doodle.GetChild(0), eyes = doodle.GetChild(1), glow = Kid(doodle.gameObject, "Glow", -0.3f).transform;
        body.gameObject.AddComponent<JumpCollider>();
        DoodleStationary stay = doodle.gameObject.AddComponent<DoodleStationary>();
        stay.Body = body.gameObject;
        stay.ThingToMakeStationary = glow.gameObject;
        // The spawn is away from the origin, so following the body can be told apart from staying
        // put.
        Assert.True(body.position.magnitude > 2);
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        Host.Run(0.1f);
        Assert.Equal(Vector2.zero, rb.velocity);
        // The first tap starts sideways movement at 3.2. A second tap adds an upward speed of 6
        // and keeps x.
        Touch();
        Host.Run(0.1f);
        Near(new Vector2(3.2f, 0), rb.velocity);
        Touch();
        Near(new Vector2(3.2f, 6), rb.velocity);
        Host.Run(0.1f);
        // After moving, the eyes are shown, sit on the body and face right with scale x 1.
        Assert.True(eyes.gameObject.activeSelf);
        Near(body.position, eyes.position);
        Assert.Equal(1f, eyes.localScale.x);
        Near(body.position + new Vector3(0, -0.3f), glow.position, 0.2f);
        JumpCollider feet = body.GetComponent<JumpCollider>();
        Collider2D floor = Host.Find<Collider2D>("Mask");
        // A trigger entry with the Mask's collider grounds the feet, and the matching exit
        // ungrounds them.
        body.SendMessage("OnTriggerEnter2D", floor);
        Assert.True(feet.grounded);
        body.SendMessage("OnTriggerExit2D", floor);
        Assert.False(feet.grounded);
    }

    [Fact]
    public void J10_JumpRules()
    {
        Rigidbody2D rb = Doodle().GetChild(0).GetComponent<Rigidbody2D>();
        // Moves the body to (x, y), clears its velocity, lets a frame register the position, taps,
        // and returns the velocity after the next frame.
        Vector2 TapAt(float x, float y)
        {
            rb.transform.position = new Vector3(x, y);
            rb.velocity = Vector2.zero;
            Engine.Frame();
            Touch();
            Engine.Frame();
            return rb.velocity;
        }
        // This tap starts the doodle, so each tap inside TapAt is a later one.
        Touch();
        // At (0, 0) the tap gives no upward speed. At x = ±3.05 it jumps with 6 and x points away
        // from that side. At (3.05, -1.6) x stays at 3.2.
        Near(new Vector2(3.2f, 0), TapAt(0, 0));
        Near(new Vector2(-3.2f, 6), TapAt(3.05f, 0));
        Near(new Vector2(3.2f, 6), TapAt(-3.05f, 0));
        Near(new Vector2(3.2f, 6), TapAt(3.05f, -1.6f));
    }

    [Fact]
    public void J18_LaunchAndSteerTheBall()
    {
        Host.Launch();
        GameObject ball = null, spot = null, bridge = null;
        // The bare scene: a kinematic ball held by a hinge, a camera follower disabled at the
        // start, a spawn at (3, 2), a start spot, a hand and a draggable bridge.
        Host.Scene(() =>
        {
            GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            ball = new GameObject("Ball");
            ball.AddComponent<Rigidbody2D>().isKinematic = true;
            ball.AddComponent<ConstantForce2D>();
            ball.AddComponent<TapToGo>();
            ball.AddComponent<SwipeControlls>();
            SmoothCamera2D follow = cam.AddComponent<SmoothCamera2D>();
            follow.enabled = false;
            follow.target = ball.transform;
            BallController place = new GameObject("Spawn").AddComponent<BallController>();
            place.transform.position = new Vector3(3, 2);
            place.SpawnPoint = place.transform;
            place.Ball = ball;
            spot = new GameObject("Spot");
            spot.AddComponent<AudioSource>();
            spot.AddComponent<StartSpot>().hingeToDestroy = ball.AddComponent<HingeJoint2D>();
            new GameObject("Hand(Clone)").AddComponent<hand>();
            bridge = new GameObject("Bridge");
            bridge.AddComponent<DragScript>();
        });
        // The spawn controller has placed the ball on its spawn point.
        Near(new Vector3(3, 2), ball.transform.position);
        // Touching the ball itself makes it non-kinematic.
        Touch(ball);
        Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        Gesture G(int finger, float x, float y) => new Gesture { pickedObject = bridge, fingerIndex = finger, position = new Vector2(x, y) };
        EasyTouch.On_DragStart(G(1, 600, 300));
        EasyTouch.On_Drag(G(1, 664, 428));
        // Finger 2 never started a drag, so its drag must leave the bridge where finger 1 put it.
        EasyTouch.On_Drag(G(2, 0, 0));
        // The screen delta (64, 128) becomes world units at 10 per screen height; a 500-pixel-high
        // screen gives (1.28, 2.56).
        Near(new Vector3(64, 128) * 10f / Screen.height, bridge.transform.position);
        // After a right swipe and a tap on the spot, 2 s later the hand is gone, the hinge is
        // removed, the spot's sound has played once and the ball is pushed right with force 1.
        EasyTouch.On_Swipe(new Gesture { pickedObject = spot, swipe = EasyTouch.SwipeDirection.Right });
        Touch(spot);
        Host.Run(2f);
        Assert.Null(GameObject.Find("Hand(Clone)"));
        Assert.Null(ball.GetComponent<HingeJoint2D>());
        Assert.Single(spot.GetComponent<AudioSource>().played);
        Near(new Vector2(1, 0), ball.GetComponent<ConstantForce2D>().force);
        // The follower started disabled, yet the camera ends within 0.8 of the ball.
        Near(ball.transform.position, Camera.main.transform.position, 0.8f);
    }

    [Fact]
    public void J19_RollLevels()
    {
        Host.Launch();
        Host.Scene(() =>
        {
            new GameObject("Enemy") { tag = "Enemy" }.AddComponent<Enemy>();
            new GameObject("Roll").AddComponent<RollLevelController>();
        });
        Enemy enemy = Host.Find<Enemy>("Enemy");
        // The killed instance survives 0.9 s and is destroyed by 1.1 s. An object named Enemy
        // still exists afterwards.
        enemy.enemyKilled(enemy.gameObject);
        Host.Run(0.9f);
        Assert.True(enemy != null);
        Host.Run(0.2f);
        Assert.True(enemy == null);
        Assert.NotNull(GameObject.Find("Enemy"));
    }

    [Fact]
    public void J21_ButtonFeedback()
    {
        // Booting first makes GameController.Instance exist, which the sound button's audio source
        // comes from.
        Host.Boot();
        Component[] b = new Component[3];
        UIButtonSound sound = null;
        Host.Scene(() =>
        {
            GameObject anim = new GameObject("Anim");
            Kid(anim, "AnimImage");
            b[0] = anim.AddComponent<UIButtonAnimation>();
            b[1] = new GameObject("Flat").AddComponent<UIButtonAnimationFlat>();
            b[2] = new GameObject("TitleButton").AddComponent<TitleButton>();
            sound = new GameObject("Sound").AddComponent<UIButtonSound>();
            sound.DownSound = AudioClip.Create("down", 100, 1, 44100, false);
        });
        PointerEventData e = new PointerEventData(EventSystem.current);
        Transform image = b[0].transform.GetChild(0), flat = b[1].transform, title = b[2].transform;
        // Each button is cast to the pointer-down interface; a component without it would throw
        // here.
        foreach (IPointerDownHandler d in b) d.OnPointerDown(e);
        Engine.Frame();
        // After one frame the image has started growing but has not reached 1.1, so the scale
        // eases over time.
        Assert.InRange(image.localScale.x, 1.001f, 1.099f);
        Host.Run(1f);
        Near(new Vector3(1.1f, 1.1f, 1), image.localScale);
        Near(new Vector3(1.1f, 1.1f, 1), flat.localScale);
        // TitleButton squashes to y = 0.8 rather than growing.
        Near(new Vector3(1, 0.8f, 1), title.localScale);
        foreach (IPointerUpHandler u in b) u.OnPointerUp(e);
        Host.Run(1f);
        foreach (Transform t in new[] { image, flat, title }) Near(Vector3.one, t.localScale);
        sound.OnPointerClick(e);
        AudioSource source = GameController.Instance.audioSource;
        // ^1 reads the last clip played. The click plays DownSound on the shared GameController
        // source at volume 0.5.
        Assert.Same(sound.DownSound, source.played[^1]);
        Assert.Equal(0.5f, source.volume);
    }

    [Fact]
    public void J22_LevelEditorGrid()
    {
        Host.Launch();
        Host.Scene(() =>
        {
            GameObject prefab = Engine.MakePrefab("Tile");
            prefab.AddComponent<Image>();
            TileButton tile = prefab.AddComponent<TileButton>();
            tile.activeColor = Color.green;
            tile.deactiveColor = Color.gray;
            new GameObject("Grid").AddComponent<TileGenerator>().tileButton = tile;
        });
        Transform grid = GameObject.Find("Grid").transform;
        TileButton T(int i) => grid.GetChild(i).GetComponent<TileButton>();
        // 112 tiles form 14 columns of 8 rows, filled from the top row: index 0 is (0, 7), index
        // 14 starts the next row at (0, 6), and index 111 is (13, 0).
        Assert.Equal(112, grid.childCount);
        Assert.Equal(new Vector2(0, 7), T(0).tilePosition);
        Assert.Equal(new Vector2(0, 6), T(14).tilePosition);
        Assert.Equal(new Vector2(13, 0), T(111).tilePosition);
        Image image = T(20).GetComponent<Image>();
        // Tiles start in deactiveColor, and ToggleTile switches between the two colours.
        Assert.Equal(Color.gray, image.color);
        T(20).ToggleTile();
        Assert.Equal(Color.green, image.color);
        T(20).ToggleTile();
        Assert.Equal(Color.gray, image.color);
        Assert.Equal(new Vector2(-2.5f, 0), new GameObject().AddComponent<MaskGenerator>().createGridPoint(2, 4));
    }

    [Fact]
    public void J23_DrawGuiLine()
    {
        Host.Launch();
        Color before = GUI.color;
        // The line draws during the scene's frames and leaves its last draw in GUI.drawn. M maps a
        // local point through that draw's matrix.
        Host.Scene(() => new GameObject("Line").AddComponent<DrawLine>());
        GUI.Drawn d = GUI.drawn[^1];
        Vector3 M(float x, float y) => d.matrix.MultiplyPoint(new Vector3(x, y));
        Assert.Equal(Color.cyan, d.color);
        Near(new Vector3(100.5f, -2), M(-99.5f, 0));
        Near(new Vector3(-100.5f, 3), M(-100.5f, 1));
        // A line from (10, 14) to (13, 10) has length 5. Local x runs along it scaled by 5, as
        // (11, 14) maps to the end point. Local y is the unit normal (0.8, 0.6), and the origin is
        // the start point.
        Drawing.DrawLine(new Vector2(10, 14), new Vector2(13, 10), Color.red);
        d = GUI.drawn[^1];
        Near(new Vector3(10, 14), M(10, 14));
        Near(new Vector3(13, 10), M(11, 14));
        Near(new Vector3(10.8f, 14.6f), M(10, 15));
        Assert.Equal(Color.red, d.color);
        // Drawing must restore GUI.color and GUI.matrix afterwards.
        Assert.Equal(before, GUI.color);
        Assert.Equal(Matrix4x4.identity, GUI.matrix);
    }
}
