// Hazards (J17), scenery and effects (J20), as the engine drives them.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ComponentTests
{
    static GameObject O(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ? parent.transform : null);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static T A<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static T A<T>(Component c) where T : Component => A<T>(c.gameObject);

    static T A<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component => A<T>(O(name, x, y, parent));

    static Transform F(string name) => GameObject.Find(name).transform;

    static float Z(Component c) => (c.transform.eulerAngles.z + 540) % 360 - 180;

    static void Near(float e, float a, float tolerance = 0.1f) => Assert.InRange(a, e - tolerance, e + tolerance);

    static void Enter(Component c, GameObject other) => c.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    static void NoExceptions() => Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));

    static int Loads() => Debug.lines.Count(l => l == "LoadLevel Called");

    static GameObject Player()
    {
        GameObject p = A<BoxCollider2D>("P").gameObject;
        p.tag = "Player";
        A<Rigidbody2D>(p).isKinematic = true;
        return p;
    }

    static PipeTeleport Pipe(float scaleX)
    {
        var pipe = A<PipeTeleport>("Pipe");
        pipe.transform.localScale = new Vector3(scaleX, 1, 1);
        A<tk2dSpriteAnimator>(pipe);
        pipe.ExitPoint = O("Exit", 5, 1);
        return pipe;
    }

    static ConstantForce2D Bouncer(float x, float wallX)
    {
        A<BoxCollider2D>("Wall", wallX).gameObject.layer = LayerMask.NameToLayer("Bounds");
        var b = A<BounceOffWalls>("Bouncer", x);
        A<Rigidbody2D>(b);
        return A<ConstantForce2D>(b);
    }

    [Fact]
    public void J17_HazardsOnContact()
    {
        Host.Boot();
        SceneManager.LoadScene("Level");
        Host.Run(0.04f);
        Transform cam = Camera.main.transform; Vector3 at = cam.position;
        GameObject p = Player(), p2 = Player(), doodle = O("Doodle"), body = O("Body", 0, 0, doodle), bricks = O("Bricks"), boom = Engine.MakePrefab("Boom");
        doodle.tag = "Doodle"; body.tag = "Player";
        Rigidbody2D rb = A<Rigidbody2D>(body), brb = A<Rigidbody2D>(bricks);
        var jm = A<JumpAndMove>(body);
        var restart = A<RestartOnDestory>("Restart");
        var ex = A<Explode>("Explode"); ex.Pow = Engine.MakePrefab("Pow");
        var eoc = A<ExplodeOnContact>("EOC"); eoc.Explosions = new[] { boom }; boom.transform.position = new Vector3(0, 0, 2);
        A<BoxCollider2D>(bricks); brb.isKinematic = true;
        var lamp = A<LampShade>("Lamp"); A<AudioSource>(lamp);
        Rigidbody2D lrb = A<Rigidbody2D>(lamp);
        var ram = A<CrusherRam>("Ram");
        PipeTeleport pipe = Pipe(1), mirrored = Pipe(-1);
        Component[] hazards = { A<StopDoodle>("Stop"), A<DestoryDoodleOnContact>("Kill"), ex, eoc, A<Bricks>(bricks), A<ResetOnContact>("Reset"), ram };
        Engine.Frame();
        int vibrations = Handheld.vibrations, loads = Loads();

        rb.velocity = new Vector2(3, -2);
        foreach (Component c in hazards) c.SendMessage("OnCollisionEnter2D", new Collision2D(p, new Vector2(3, 4)));
        Object.Destroy(restart.gameObject);
        Assert.False(jm.enabled);
        Assert.Equal(new Vector2(0, -2), rb.velocity);
        Assert.Equal(vibrations + 2, Handheld.vibrations);
        Assert.True(ram.isCrushing); ram.SendMessage("OnCollisionExit2D", new Collision2D(p)); Assert.False(ram.isCrushing);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.left;
        Enter(lamp, p);
        Near(-1000 * Time.fixedDeltaTime, lrb.velocity.x, 1e-3f);
        Enter(pipe, p);
        Enter(mirrored, p2);
        Engine.Frame();
        Assert.InRange(Vector3.Distance(at, cam.position), 1e-6f, 0.2f);
        Assert.False(doodle || ex);
        Assert.True(GameObject.Find("Pow(Clone)"));
        Assert.Equal(new Vector3(3, 4, 2), F("Boom(Clone)").position);

        Host.Run(0.26f);
        Assert.True(bricks.GetComponent<BoxCollider2D>());
        Host.Run(0.04f);
        Assert.False(bricks.GetComponent<BoxCollider2D>() || brb.isKinematic);
        Assert.Equal(loads, Loads());
        Host.Run(0.24f);
        Assert.Equal(loads + 2, Loads());
        Assert.False(p.activeSelf);
        Host.Run(0.24f);
        Assert.True(p.activeSelf);
        Assert.Equal(new Vector3(5, 1), p.transform.position);
        Assert.Equal(new Vector2(5, 0), p.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector2(-5, 0), p2.GetComponent<Rigidbody2D>().velocity);
        NoExceptions();
    }

    [Fact]
    public void J17_ShocksSwitchesAndMovers()
    {
        Host.Launch();
        var el = A<Electricity>("Electricity");
        BoxCollider2D col = A<BoxCollider2D>(el);
        GameObject spark = el.electricShock = O("Spark", 0, 0, el.gameObject), wire = O("Wire");
        col.enabled = false; spark.SetActive(false);
        el.timeBetweenShocks = 1; el.lengthOfShocks = 0.5f;
        A<Electric>(wire); var es = A<ElectricitySwitchable>(wire);
        BoxCollider2D wc = es.bc2d = A<BoxCollider2D>(wire);
        GameObject shock = es.Shock = O("Shock", 0, 0, wire);
        var sw = A<ACSwitch>("Switch");
        A<AudioSource>(sw);
        Transform handle = (sw.switchGameObject = O("Handle", 0, 0, sw.gameObject)).transform; sw.rotateBy = 90;
        var ac = A<ACOnOff>("AC");
        var area = A<AreaEffector2D>(ac);
        var sprite = A<tk2dSprite>("Sprite", 0, 0, ac.gameObject);
        var anim = A<tk2dSpriteAnimator>(sprite);
        var saw = A<TrackSaw>("Track");
        Transform blade = (saw.SawBlade = O("Blade")).transform;
        saw.minSpot = O("Min", -1); saw.maxSpot = O("Max", 1); saw.time = 1;
        var pend = A<PendulumMovement>("Pendulum");
        pend.minRotation = -45; pend.maxRotation = 0.25f;
        AudioSource whoosh = A<AudioSource>(pend);
        var ps = A<PendulumSound>(pend);
        ps.startTime = 1; ps.repeatRate = 2;
        var rotor = A<RotateOveTime>("Rotor");
        ConstantForce2D left = Bouncer(0, -0.6f), right = Bouncer(20, 20.6f);
        Engine.Frame();
        Near(-1, blade.position.x);
        Assert.Equal(new Vector2(2, 0), left.force);
        Assert.Equal(new Vector2(-2, 0), right.force);
        float r0 = Z(rotor);

        Enter(sw, wire);
        Assert.False(wc.enabled || shock.activeSelf);
        ac.Off();
        Assert.False(area.enabled || anim.enabled);
        Near(0x90 / 255f, sprite.color.r, 1e-3f);
        ac.On();
        Assert.True(area.enabled && anim.enabled && sprite.color == Color.white);

        Host.Run(0.1f);
        Near(72, Z(rotor) - r0, 1);
        Host.Run(0.92f);
        Near(90, Z(handle), 1);
        Assert.True(col.enabled && spark.activeSelf);
        Near(1, blade.position.x);
        Assert.Single(whoosh.played);
        Enter(sw, wire);
        Host.Run(0.5f);
        Assert.False(col.enabled || spark.activeSelf);
        Assert.True(wc.enabled && shock.activeSelf);
        Near(0, Z(handle), 1);
        Host.Run(1.5f);
        Near(45, Z(pend), 1);
        Assert.Equal(2, whoosh.played.Count);
        NoExceptions();
    }

    [Fact]
    public void J20_SceneryAndEffects()
    {
        Host.Boot();
        GameController.Instance.CurrentLevel = 23;
        SceneManager.LoadScene("Level");
        Host.Run(0.04f);
        Material[] mats = { null, null, new Material(), null };
        int faded = 0;
        GameObject cloud = Engine.MakePrefab("Cloud"), fog = Engine.MakePrefab("Fog"), off = O("Off"), wire = A<LineRenderer>("Wire", 1).gameObject;
        off.SetActive(false);
        A<CloudMovement>(cloud); A<Fog>(fog);
        var cm = A<CloudMaker>(A<RectTransform>("Clouds")); cm.Cloud = cm.Cloud1 = cloud;
        var fm = A<FogMaker>(A<RectTransform>("Fogs")); fm.Fog = fm.Fog1 = fog;
        var px = A<Parallax>("Parallax", 0, 2);
        px.speed = 0.5f; px.target = O("Target", 10).transform;
        Transform logo = A<Logo>("Logo").transform, unlock = A<UnlockButton>("Unlock").transform, room = O("Room").transform;
        var wb = A<WorldBackground>("WB", 0, 0, off);
        O("Old", 0, 0, wb.gameObject);
        wb.Backgrounds = new[] { "W0", "W1", "W2", "W3" }.Select(n => Engine.MakePrefab(n)).ToArray();
        A<OutlineColor>(A<LineRenderer>("Outline")).worldOutlines = mats;
        A<Cats>("Cats", 2, 3, room.gameObject).theCats = new[] { Engine.MakePrefab("CatA"), Engine.MakePrefab("CatB") };
        var meow = A<AudioSource>("Meow");
        A<CatSound>(meow).sound = AudioClip.Create("meow", 1, 1, 1, false);
        A<BoundsGenerator>("Bounds");
        var bm = A<BrickMask>("Bricks"); bm.generator = A<GeneratePolygonCollider>(bm);
        for (int i = 0; i < 3; i++) A<BrickSpot>("Spot", i % 2, i / 2, bm.gameObject);
        O("W1", 2, 0, wire); O("W2", 3, 1, wire); A<ACWire>(wire);
        var so = A<LineRendererSortOrder>(A<LineRenderer>("LR", 0, 0, off));
        so.layerName = "FX"; so.layerOrder = 2;
        var ts = A<TrailSortingLayer>("Trail", 0, 0, off);
        ts.layerName = "FX"; ts.layerNumber = 3;
        var pl = A<ParticleLayerScript>(A<ParticleSystem>("PS"));
        pl.LayerName = "FX"; pl.Order = 4;
        A<ParticleSystemAutoDestroy>(pl);
        A<DestroyAfterAudio>(A<AudioSource>("Audio")).GetComponent<AudioSource>().clip = AudioClip.Create("c", 100, 1, 100, false);
        var boom = A<DestroyExplosionAfterAnimation>("Boom");
        var lf = A<LevelFade>(A<Animator>("Fader")); lf.fadeDelegate = () => faded++;
        TapToStart tap1 = A<TapToStart>("Tap1"), tap2 = A<TapToStart>("Tap2");
        off.SetActive(true);
        Engine.Frame();

        Transform clouds = cm.transform, fogs = fm.transform;
        Assert.Equal(2, fogs.childCount);
        for (int i = 0; i < 5; i++) Assert.InRange(clouds.GetChild(i).localPosition.x, i < 4 ? -227 : 273, i < 4 ? -126 : 374);
        Assert.InRange(fogs.GetChild(1).localPosition.x, -50, 50);
        Assert.Equal(new Vector3(5, 2), px.transform.position);
        Assert.True(GameObject.Find("W2(Clone)"));
        Assert.Null(GameObject.Find("Old"));
        Assert.Equal(new Vector3(0, 5.5f), F("Top Wall").position);
        Assert.Equal(new Vector3(5f * Screen.width / Screen.height + 0.5f, 0), F("Right Wall").position);
        Assert.Same(mats[2], F("Outline").GetComponent<LineRenderer>().material);
        Assert.Equal(new Vector3(2, 3), room.GetChild(1).position);
        Vector3[] points = GameObject.FindGameObjectsWithTag("MaskPoint").Select(g => g.transform.position).ToArray(), outline = F("Bounds").GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(points.Length + 1, outline.Length);
        for (int i = 0; i < outline.Length; i++) Assert.InRange(Vector3.Distance(points[i % points.Length], outline[i]), 0, 0.15f);
        Assert.Equal(new[] { Vector2.zero, Vector2.right, Vector2.up, Vector2.zero }, bm.GetComponent<EdgeCollider2D>().points);
        Assert.Equal(new[] { 0, 1, 2 }, bm.GetComponent<MeshFilter>().mesh.triangles.OrderBy(t => t));
        Assert.Equal(new Vector3(3, 1), wire.GetComponent<LineRenderer>().GetPosition(2));
        Assert.Equal("FX2 FX3 FX4", string.Join(" ", new Component[] { so, ts, pl }.Select(c => c.GetComponent<Renderer>()).Select(r => r.sortingLayerName + r.sortingOrder)));

        lf.FadeIn();
        string state = lf.GetComponent<Animator>().state;
        lf.SendMessage("FadeInComplete");
        Assert.Equal("FadeIn 1 FadeOut", state + " " + faded + " " + lf.GetComponent<Animator>().state);
        GameObject c0 = clouds.GetChild(0).gameObject, f0 = fogs.GetChild(0).gameObject;
        tap1.Deactivate();
        tap2.Destory();
        boom.DoneAnimating(null, 0);
        float x0 = c0.transform.localPosition.x;
        Host.Run(0.5f);
        Assert.True(tap1 && !tap1.gameObject.activeSelf);
        string[] names = { "Tap2", "Boom", "PS", "Audio" };
        Assert.Equal("False False True True", string.Join(" ", names.Select(n => GameObject.Find(n) != null)));
        Host.Run(0.52f);
        Assert.DoesNotContain(names, n => GameObject.Find(n));
        Assert.InRange(x0 - c0.transform.localPosition.x, 10, 20.5f);
        Assert.Equal(7, fogs.childCount);
        Near(1.2f, unlock.localScale.x, 0.02f);
        f0.SendMessage("FogAnimationComplete");
        Host.Run(4);
        Assert.False(f0);
        Assert.Equal(6, clouds.childCount);
        Near(1.1f, logo.localScale.y, 0.01f);
        Engine.Frame(200);
        Assert.False(c0);
        Assert.Contains(meow.GetComponent<CatSound>().sound, meow.played);
        NoExceptions();
    }
}
