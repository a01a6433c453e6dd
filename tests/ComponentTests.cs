// Hazards (J17), scenery and effects (J20), as the engine drives them.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds hazards, switches or scenery by hand, drives them with SendMessage and fixed
/// 0.02 s frames from Host.Run, and checks the state the components leave behind.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// A null parent converts to false, so the object stays at the root. Position is set after
    /// parenting, so x and y stay world coordinates even under a moved parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ? parent.transform : null);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// The three Add overloads chain. A name builds a fresh object through Make, and a component
    /// adds to its own object, so calls such as Add&lt;Rigidbody2D&gt;(p) stack components on one
    /// object.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static T Add<T>(Component c) where T : Component => Add<T>(c.gameObject);

    static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component => Add<T>(Make(name, x, y, parent));

    /// <summary>
    /// If no active object has that name, GameObject.Find returns null and reading .transform
    /// throws, which fails the test on that line.
    /// </summary>
    static Transform Found(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// eulerAngles.z lies in [0, 360). Adding 540 and taking the remainder maps it into [-180,
    /// 180): for example, 350 gives 890 % 360 - 180 = -10, so small negative turns compare near
    /// zero.
    /// </summary>
    static float ZAngle(Component c) => (c.transform.eulerAngles.z + 540) % 360 - 180;

    static void Near(float expected, float actual, float tolerance = 0.1f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

    /// <summary>
    /// Delivers a trigger entry as the physics step would, passing the other object's Collider2D.
    /// The other object needs one, or null is sent.
    /// </summary>
    static void Enter(Component c, GameObject other) => c.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>
    /// Debug.lines keeps every line logged since launch, so this covers every frame the test has
    /// run.
    /// </summary>
    static void NoExceptions() => Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));

    /// <summary>
    /// Tests compare this count before and after an action rather than relying on an absolute
    /// value.
    /// </summary>
    static int Loads() => Debug.lines.Count(l => l == "LoadLevel Called");

    /// <summary>
    /// A kinematic, player-tagged box for the hazards to react to. Being kinematic keeps it from
    /// being moved by physics while frames run.
    /// </summary>
    static GameObject Player()
    {
        GameObject p = Add<BoxCollider2D>("P").gameObject;
        p.tag = "Player";
        Add<Rigidbody2D>(p).isKinematic = true;
        return p;
    }

    /// <summary>
    /// The sign of the horizontal scale mirrors the pipe. The test later expects the player at the
    /// exit's (5, 1) with velocity (5, 0) for scale 1 and (-5, 0) for scale -1.
    /// </summary>
    static PipeTeleport Pipe(float scaleX)
    {
        var pipe = Add<PipeTeleport>("Pipe");
        pipe.transform.localScale = new Vector3(scaleX, 1, 1);
        Add<tk2dSpriteAnimator>(pipe);
        pipe.ExitPoint = Make("Exit", 5, 1);
        return pipe;
    }

    /// <summary>
    /// Puts a wall on the Bounds layer at wallX and a BounceOffWalls object at x. The returned
    /// force shows which way the bouncer was pushed away from its wall.
    /// </summary>
    static ConstantForce2D Bouncer(float x, float wallX)
    {
        Add<BoxCollider2D>("Wall", wallX).gameObject.layer = LayerMask.NameToLayer("Bounds");
        var b = Add<BounceOffWalls>("Bouncer", x);
        Add<Rigidbody2D>(b);
        return Add<ConstantForce2D>(b);
    }

    [Fact]
    public void J17_HazardsOnContact()
    {
        // Boots to the title, loads Level and runs two frames so that the doodle, its body and its
        // eyes exist before the hazards are built around them.
        Host.Boot();
        SceneManager.LoadScene("Level");
        Host.Run(0.04f);
        // The camera position is recorded now, so a later shake can be seen as a small but
        // non-zero displacement.
        Transform cam = Camera.main.transform; Vector3 at = cam.position;
        GameObject doodle = GameObject.FindGameObjectWithTag("Doodle"), body = GameObject.FindGameObjectWithTag("Player"), eyes = GameObject.Find("Eyes");
        // There are two players so the normal and the mirrored pipe each teleport their own
        // object.
        GameObject p = Player(), p2 = Player(), bricks = Make("Bricks"), boom = Engine.MakePrefab("Boom");
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>(), brb = Add<Rigidbody2D>(bricks);
        var jm = body.GetComponent<JumpAndMove>();
        var restart = Add<RestartOnDestory>("Restart");
        var ex = Add<Explode>("Explode"); ex.Pow = Engine.MakePrefab("Pow");
        // The explosion prefab sits at z = 2. Its clone is expected at the contact point (3, 4)
        // with that z kept, i.e. (3, 4, 2).
        var eoc = Add<ExplodeOnContact>("EOC"); eoc.Explosions = new[] { boom }; boom.transform.position = new Vector3(0, 0, 2);
        Add<BoxCollider2D>(bricks); brb.isKinematic = true;
        var lamp = Add<LampShade>("Lamp"); Add<AudioSource>(lamp);
        Rigidbody2D lrb = Add<Rigidbody2D>(lamp);
        var ram = Add<CrusherRam>("Ram");
        PipeTeleport pipe = Pipe(1), mirrored = Pipe(-1);
        // Every hazard receives the same collision from p at contact point (3, 4), in the order of
        // this array.
        Component[] hazards = { Add<StopDoodle>("Stop"), Add<DestoryDoodleOnContact>("Kill"), ex, eoc, Add<Bricks>(bricks), Add<ResetOnContact>("Reset"), ram };
        // One frame lets the new components run their start-up before the baselines are taken.
        Engine.Frame();
        int vibrations = Handheld.vibrations, loads = Loads();

        // The stop hazard is expected to clear x and keep y, turning (3, -2) into (0, -2).
        rb.velocity = new Vector2(3, -2);
        foreach (Component c in hazards) c.SendMessage("OnCollisionEnter2D", new Collision2D(p, new Vector2(3, 4)));
        Object.Destroy(restart.gameObject);
        Assert.False(jm.enabled);
        Assert.Equal("DoodleInactive", body.tag);
        Assert.Equal(new Vector2(0, -2), rb.velocity);
        // Exactly two vibrations are expected from all the hits together.
        Assert.Equal(vibrations + 2, Handheld.vibrations);
        // The ram crushes only while contact lasts, so a collision exit clears isCrushing.
        Assert.True(ram.isCrushing); ram.SendMessage("OnCollisionExit2D", new Collision2D(p)); Assert.False(ram.isCrushing);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.left;
        Enter(lamp, p);
        // The lamp's velocity must be -1000 × Time.fixedDeltaTime within 0.001, following the
        // player's leftward motion.
        Near(-1000 * Time.fixedDeltaTime, lrb.velocity.x, 1e-3f);
        Enter(pipe, p);
        Enter(mirrored, p2);
        // This frame lets deferred destroys and the camera shake take effect.
        Engine.Frame();
        // The camera must have moved, but by no more than 0.2: a shake rather than a cut.
        Assert.InRange(Vector3.Distance(at, cam.position), 1e-6f, 0.2f);
        // Destroyed engine objects convert to false, so this checks that the doodle, its eyes and
        // the Explode object are all gone.
        Assert.False(doodle || eyes || ex);
        Assert.True(GameObject.Find("Pow(Clone)"));
        Assert.Equal(new Vector3(3, 4, 2), Found("Boom(Clone)").position);

        // At 0.26 s the bricks still have a collider. By 0.30 s it is removed and the body is no
        // longer kinematic, so the collapse happens between these times.
        Host.Run(0.26f);
        Assert.True(bricks.GetComponent<BoxCollider2D>());
        Host.Run(0.04f);
        Assert.False(bricks.GetComponent<BoxCollider2D>() || brb.isKinematic);
        // No level has loaded yet at 0.30 s. Two loads arrive by 0.54 s.
        Assert.Equal(loads, Loads());
        Host.Run(0.24f);
        Assert.Equal(loads + 2, Loads());
        // The player is hidden in the pipe at 0.54 s and reappears at the exit by 0.78 s.
        Assert.False(p.activeSelf);
        Host.Run(0.24f);
        Assert.True(p.activeSelf);
        Assert.Equal(new Vector3(5, 1), p.transform.position);
        Assert.Equal(new Vector2(5, 0), p.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector2(-5, 0), p2.GetComponent<Rigidbody2D>().velocity);
        NoExceptions();
    }

    /// <summary>
    /// Launches with no scene, so only the objects built here take part.
    /// </summary>
    [Fact]
    public void J17_ShocksSwitchesAndMovers()
    {
        Host.Launch();
        var el = Add<Electricity>("Electricity");
        BoxCollider2D col = Add<BoxCollider2D>(el);
        // The electricity starts switched off, with its collider disabled and the spark hidden. It
        // is set to a 1 s gap between 0.5 s shocks: it is expected to be on by about 1.02 s and
        // off again 0.5 s later.
        GameObject spark = el.electricShock = Make("Spark", 0, 0, el.gameObject), wire = Make("Wire");
        col.enabled = false; spark.SetActive(false);
        el.timeBetweenShocks = 1; el.lengthOfShocks = 0.5f;
        Add<Electric>(wire); var es = Add<ElectricitySwitchable>(wire);
        // The wire's collider and its Shock child are what the switch turns off and on.
        BoxCollider2D wc = es.bc2d = Add<BoxCollider2D>(wire);
        GameObject shock = es.Shock = Make("Shock", 0, 0, wire);
        var sw = Add<ACSwitch>("Switch");
        Add<AudioSource>(sw);
        // The handle starts at 0 degrees and is set to turn by 90.
        Transform handle = (sw.switchGameObject = Make("Handle", 0, 0, sw.gameObject)).transform; sw.rotateBy = 90;
        var ac = Add<ACOnOff>("AC");
        var area = Add<AreaEffector2D>(ac);
        var sprite = Add<tk2dSprite>("Sprite", 0, 0, ac.gameObject);
        var anim = Add<tk2dSpriteAnimator>(sprite);
        var saw = Add<TrackSaw>("Track");
        Transform blade = (saw.SawBlade = Make("Blade")).transform;
        saw.minSpot = Make("Min", -1); saw.maxSpot = Make("Max", 1); saw.time = 1;
        var pend = Add<PendulumMovement>("Pendulum");
        pend.minRotation = -45; pend.maxRotation = 0.25f;
        AudioSource whoosh = Add<AudioSource>(pend);
        var ps = Add<PendulumSound>(pend);
        // The first whoosh comes after 1 s and then every 2 s, so there is one play by 1.02 s and
        // two by 3.02 s.
        ps.startTime = 1; ps.repeatRate = 2;
        var rotor = Add<RotateOveTime>("Rotor");
        // The walls lie 0.6 to the left of the first bouncer and 0.6 to the right of the second.
        // Each bouncer is expected to be pushed away from its wall with a force of 2.
        ConstantForce2D left = Bouncer(0, -0.6f), right = Bouncer(20, 20.6f);
        Engine.Frame();
        // The blade starts at minSpot's x of -1 and, with time = 1, is at maxSpot's 1 by about
        // 1.02 s.
        Near(-1, blade.position.x);
        Assert.Equal(new Vector2(2, 0), left.force);
        Assert.Equal(new Vector2(-2, 0), right.force);
        // The start angle is kept so only the turn made in the next 0.1 s is measured. That turn
        // is about 72 degrees, i.e. 720 degrees per second.
        float r0 = ZAngle(rotor);

        // The wire entering the switch's trigger turns the switchable wire off at once: its
        // collider is disabled and Shock is hidden.
        Enter(sw, wire);
        Assert.False(wc.enabled || shock.activeSelf);
        // Off disables the area effector and the sprite animation and sets the sprite's red
        // channel to 0x90 / 255. On restores all three and sets the colour back to white.
        ac.Off();
        Assert.False(area.enabled || anim.enabled);
        Near(0x90 / 255f, sprite.color.r, 1e-3f);
        ac.On();
        Assert.True(area.enabled && anim.enabled && sprite.color == Color.white);

        Host.Run(0.1f);
        Near(72, ZAngle(rotor) - r0, 1);
        Host.Run(0.92f);
        // By 1.02 s the handle has turned the full 90 degrees and the first shock has begun.
        Near(90, ZAngle(handle), 1);
        Assert.True(col.enabled && spark.activeSelf);
        Near(1, blade.position.x);
        Assert.Single(whoosh.played);
        // A second entry flips the switch back. After 0.5 s the wire's collider and Shock are on
        // again, the handle is back at 0, and the shock that began near 1 s has ended.
        Enter(sw, wire);
        Host.Run(0.5f);
        Assert.False(col.enabled || spark.activeSelf);
        Assert.True(wc.enabled && shock.activeSelf);
        Near(0, ZAngle(handle), 1);
        Host.Run(1.5f);
        Near(45, ZAngle(pend), 1);
        Assert.Equal(2, whoosh.played.Count);
        NoExceptions();
    }

    [Fact]
    public void J20_SceneryAndEffects()
    {
        Host.Boot();
        // Level 23 is set before the scene loads. The assertions below expect index 2 of each
        // per-world array to be chosen: background W2 and material mats[2].
        GameController.Instance.CurrentLevel = 23;
        SceneManager.LoadScene("Level");
        Host.Run(0.04f);
        // Only index 2 holds a material, so the Same check on the outline proves which index was
        // chosen.
        Material[] mats = { null, null, new Material(), null };
        int faded = 0;
        GameObject cloud = Engine.MakePrefab("Cloud"), fog = Engine.MakePrefab("Fog"), off = Make("Off"), wire = Add<LineRenderer>("Wire", 1).gameObject;
        // Off starts inactive, so the components placed under it run their set-up only when it is
        // activated just before the frame.
        off.SetActive(false);
        Add<CloudMovement>(cloud); Add<Fog>(fog);
        var cm = Add<CloudMaker>(Add<RectTransform>("Clouds")); cm.Cloud = cm.Cloud1 = cloud;
        var fm = Add<FogMaker>(Add<RectTransform>("Fogs")); fm.Fog = fm.Fog1 = fog;
        var px = Add<Parallax>("Parallax", 0, 2);
        px.speed = 0.5f; px.target = Make("Target", 10).transform;
        Transform logo = Add<Logo>("Logo").transform, unlock = Add<UnlockButton>("Unlock").transform, room = Make("Room").transform;
        var wb = Add<WorldBackground>("WB", 0, 0, off);
        // This existing child is expected to be removed once the chosen background is created.
        Make("Old", 0, 0, wb.gameObject);
        wb.Backgrounds = new[] { "W0", "W1", "W2", "W3" }.Select(n => Engine.MakePrefab(n)).ToArray();
        Add<OutlineColor>(Add<LineRenderer>("Outline")).worldOutlines = mats;
        // The cats are placed at (2, 3) inside Room, and Room's second child is expected at that
        // position.
        Add<Cats>("Cats", 2, 3, room.gameObject).theCats = new[] { Engine.MakePrefab("CatA"), Engine.MakePrefab("CatB") };
        var meow = Add<AudioSource>("Meow");
        Add<CatSound>(meow).sound = AudioClip.Create("meow", 1, 1, 1, false);
        Add<BoundsGenerator>("Bounds");
        var bm = Add<BrickMask>("Bricks"); bm.generator = Add<GeneratePolygonCollider>(bm);
        // i % 2 and i / 2 put the three spots at (0, 0), (1, 0) and (0, 1). The edge collider is
        // expected to close back to the first point, and the mesh to use vertices 0, 1 and 2.
        for (int i = 0; i < 3; i++) Add<BrickSpot>("Spot", i % 2, i / 2, bm.gameObject);
        // The children sit at (2, 0) and (3, 1). The line's third position is expected to be (3,
        // 1).
        Make("W1", 2, 0, wire); Make("W2", 3, 1, wire); Add<ACWire>(wire);
        var so = Add<LineRendererSortOrder>(Add<LineRenderer>("LR", 0, 0, off));
        // Layer FX with orders 2, 3 and 4 is read back later as the string "FX2 FX3 FX4".
        so.layerName = "FX"; so.layerOrder = 2;
        var ts = Add<TrailSortingLayer>("Trail", 0, 0, off);
        ts.layerName = "FX"; ts.layerNumber = 3;
        var pl = Add<ParticleLayerScript>(Add<ParticleSystem>("PS"));
        pl.LayerName = "FX"; pl.Order = 4;
        Add<ParticleSystemAutoDestroy>(pl);
        // 100 samples at 100 Hz make a 1 s clip. The Audio object is expected to survive 0.5 s and
        // be gone by 1.02 s.
        Add<DestroyAfterAudio>(Add<AudioSource>("Audio")).GetComponent<AudioSource>().clip = AudioClip.Create("c", 100, 1, 100, false);
        var boom = Add<DestroyExplosionAfterAnimation>("Boom");
        var lf = Add<LevelFade>(Add<Animator>("Fader")); lf.fadeDelegate = () => faded++;
        TapToStart tap1 = Add<TapToStart>("Tap1"), tap2 = Add<TapToStart>("Tap2");
        // Activating off now lets the components under it set up in this frame.
        off.SetActive(true);
        Engine.Frame();

        Transform clouds = cm.transform, fogs = fm.transform;
        // Fog starts with 2 children. Of the 5 clouds, the first four are expected in [-227, -126]
        // and the fifth in [273, 374].
        Assert.Equal(2, fogs.childCount);
        for (int i = 0; i < 5; i++) Assert.InRange(clouds.GetChild(i).localPosition.x, i < 4 ? -227 : 273, i < 4 ? -126 : 374);
        Assert.InRange(fogs.GetChild(1).localPosition.x, -50, 50);
        // With speed 0.5 and a target at x = 10, the parallax object starts at (0, 2) and is
        // expected at (5, 2): half the target's x, with y kept.
        Assert.Equal(new Vector3(5, 2), px.transform.position);
        Assert.True(GameObject.Find("W2(Clone)"));
        Assert.Null(GameObject.Find("Old"));
        Assert.Equal(new Vector3(0, 5.5f), Found("Top Wall").position);
        // The right wall sits at 5 × aspect + 0.5, so a 16:9 screen gives about 9.39.
        Assert.Equal(new Vector3(5f * Screen.width / Screen.height + 0.5f, 0), Found("Right Wall").position);
        Assert.Same(mats[2], Found("Outline").GetComponent<LineRenderer>().material);
        Assert.Equal(new Vector3(2, 3), room.GetChild(1).position);
        Vector3[] points = GameObject.FindGameObjectsWithTag("MaskPoint").Select(g => g.transform.position).ToArray(), outline = Found("Bounds").GetComponent<MeshFilter>().mesh.vertices;
        // The outline has one more vertex than the mask points, and the last vertex repeats the
        // first. Each vertex lies within 0.15 of its point.
        Assert.Equal(points.Length + 1, outline.Length);
        for (int i = 0; i < outline.Length; i++) Assert.InRange(Vector3.Distance(points[i % points.Length], outline[i]), 0, 0.15f);
        Assert.Equal(new[] { Vector2.zero, Vector2.right, Vector2.up, Vector2.zero }, bm.GetComponent<EdgeCollider2D>().points);
        Assert.Equal(new[] { 0, 1, 2 }, bm.GetComponent<MeshFilter>().mesh.triangles.OrderBy(t => t));
        Assert.Equal(new Vector3(3, 1), wire.GetComponent<LineRenderer>().GetPosition(2));
        Assert.Equal("FX2 FX3 FX4", string.Join(" ", new Component[] { so, ts, pl }.Select(c => c.GetComponent<Renderer>()).Select(r => r.sortingLayerName + r.sortingOrder)));

        // FadeIn puts the animator in "FadeIn". The FadeInComplete event calls the delegate once
        // and switches the animator to "FadeOut".
        lf.FadeIn();
        string state = lf.GetComponent<Animator>().state;
        lf.SendMessage("FadeInComplete");
        Assert.Equal("FadeIn 1 FadeOut", state + " " + faded + " " + lf.GetComponent<Animator>().state);
        GameObject c0 = clouds.GetChild(0).gameObject, f0 = fogs.GetChild(0).gameObject;
        // Tap1 should only be deactivated, Tap2 should be destroyed, and Boom goes once its
        // animation reports done.
        tap1.Deactivate();
        tap2.Destory();
        boom.DoneAnimating(null, 0);
        float x0 = c0.transform.localPosition.x;
        Host.Run(0.5f);
        Assert.True(tap1 && !tap1.gameObject.activeSelf);
        string[] names = { "Tap2", "Boom", "PS", "Audio" };
        // At 0.5 s Tap2 and Boom are gone, while the particle system and the 1 s audio object
        // still exist.
        Assert.Equal("False False True True", string.Join(" ", names.Select(n => GameObject.Find(n) != null)));
        Host.Run(0.52f);
        // By 1.02 s all four objects are gone.
        Assert.DoesNotContain(names, n => GameObject.Find(n));
        // Over 1.02 s the first cloud moved left by between 10 and 20.5.
        Assert.InRange(x0 - c0.transform.localPosition.x, 10, 20.5f);
        Assert.Equal(7, fogs.childCount);
        Near(1.2f, unlock.localScale.x, 0.02f);
        // After this event the first fog object is destroyed within 4 s.
        f0.SendMessage("FogAnimationComplete");
        Host.Run(4);
        Assert.False(f0);
        Assert.Equal(6, clouds.childCount);
        Near(1.1f, logo.localScale.y, 0.01f);
        // The 200 extra frames give the first cloud time to leave and be destroyed.
        Engine.Frame(200);
        Assert.False(c0);
        Assert.Contains(meow.GetComponent<CatSound>().sound, meow.played);
        NoExceptions();
    }
}
