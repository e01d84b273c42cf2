// The tests' one scene-building helper: a fresh scene with a main camera for each test, objects built inactive
// so that their scripts' fields are set before Awake (as a scene file would), and pointer gestures in world units.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own host reset and camera.
    /// </summary>
    protected SceneTest()
    {
        EngineHost.Reset();
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        // The camera sits at z = -10, so objects at z = 0 are in front of it.
        camera.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>An object at (x, y), inactive unless a child, with a sprite and, when asked, a collider of the given size.</summary>
    protected static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, float box = 0)
    {
        var go = new GameObject(name);
        // Children stay active under an inactive root and wake with it when it is played.
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        if (box > 0) go.AddComponent<BoxCollider2D>().size = new Vector2(box, box);
        return go;
    }

    protected static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    protected static void Play(params GameObject[] objects)
    {
        foreach (GameObject go in objects) go.SetActive(true);
    }

    protected static Sprite Sprite(string name, int w = 100, int h = 100)
    {
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// One world unit is 100 pixels and world (0, 0) is pixel (800, 500); At(3, 4) is (1100, 900).
    /// </summary>
    protected static Vector3 At(float x, float y) => new Vector3(800 + x * 100, 500 + y * 100, 0);
    /// <summary>
    /// 0.02 s is one frame at 50 frames a second.
    /// </summary>
    protected static void Step(float seconds = 0.02f) => EngineHost.Step(seconds);
    protected static void Press(float x, float y) { EngineHost.Pointer(At(x, y), true); Step(); }
    /// <summary>
    /// Same as Press: the pointer stays down and one frame runs.
    /// </summary>
    protected static void Move(float x, float y) { EngineHost.Pointer(At(x, y), true); Step(); }
    protected static void Release(float x, float y) { EngineHost.Pointer(At(x, y), false); Step(); }
    protected static void Tap(float x, float y) { Press(x, y); Release(x, y); }

    /// <summary>Drags the pointer from one point to another in a few frames, and releases it there.</summary>
    protected static void DragTo(float fromX, float fromY, float toX, float toY, int steps = 10)
    {
        Press(fromX, fromY);
        // Evenly spaced points: DragTo(0, 0, 3.2, 1, 4) passes (0.8, 0.25), (1.6, 0.5), (2.4,
        // 0.75), (3.2, 1).
        for (int i = 1; i <= steps; i++) Move(fromX + (toX - fromX) * i / steps, fromY + (toY - fromY) * i / steps);
        Release(toX, toY);
    }

    /// <summary>The clips that one-shot sounds are playing now.</summary>
    protected static string[] Shots() => UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>()
        .Where(a => a.name == "One shot audio" && a.isPlaying).Select(a => a.clip.name).ToArray();
}
