// The start: does the engine's part for one small scene built from the real scripts (the scene files are Unity's
// and can't be had here), plays it as a child would with taps and a drag, and prints what changed.
using System;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Inverts the camera's ScreenToWorldPoint for a camera at x = y = 0 with orthographic size 5
    /// on the 1600 by 1000 screen. For example, world (3, -2) gives screen (1100, 300), and
    /// (1100/800 - 1) * 5 * 1.6 = 3 and (300/500 - 1) * 5 = -2 lead back to it.
    /// </summary>
    static Vector3 Screen(Vector3 world) => new Vector3(800 + world.x * 100, 500 + world.y * 100, 0);

    static Sprite MakeSprite(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static GameObject Make(string name, Vector3 position, bool collider)
    {
        var go = new GameObject(name);
        // Kept inactive until Main has set every script field, so whatever the scripts do on
        // waking sees the wired values.
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>().sprite = MakeSprite(name);
        if (collider) go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// Press and release each need their own frame. Mouse acts on the change of held against the
    /// last frame's value, so the first frame sends OnMouseDown. The second sends OnMouseUp, and
    /// also OnMouseUpAsButton while the pointer still picks the same object.
    /// </summary>
    static void Tap(Vector3 world)
    {
        EngineHost.Pointer(Screen(world), true);
        EngineHost.Step();
        EngineHost.Pointer(Screen(world), false);
        EngineHost.Step();
    }

    static void Main()
    {
        // Tagged MainCamera so that Camera.main finds it; without a main camera, Pick returns null
        // and no tap or drag reaches any script.
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);

        GameObject character = Make("character", new Vector3(-4, 0, 0), false);
        GameObject button = Make("dress button", new Vector3(-6, 3, 0), true);
        var dressUp = button.AddComponent<ButtonDressUp>();
        dressUp.dressTarget = character.GetComponent<SpriteRenderer>();
        dressUp.dresses = new[] { MakeSprite("red dress"), MakeSprite("blue dress") };
        dressUp.effecttemp = EngineHost.Prefab("sparkle");
        dressUp.thing2Show = dressUp.thing2Hide = new SpriteRenderer[0];

        GameObject target = Make("basket", new Vector3(3, -2, 0), true);
        GameObject item = Make("apple", new Vector3(0, 2, 0), true);
        item.AddComponent<Drag>();
        item.AddComponent<DragItemToTarget>().target = target.GetComponent<Collider2D>();

        GameObject next = Make("next button", new Vector3(6, -4, 0), true);
        var nextButton = next.AddComponent<nextScene>();
        nextButton.nameLever = "Level2";
        nextButton.autoPlay = false;
        nextButton.thing2Destroy = new GameObject[0];

        foreach (GameObject go in new[] { character, button, target, item, next }) go.SetActive(true);
        // One frame, so each script's Start runs before the first tap.
        EngineHost.Step();

        for (int i = 1; i <= 2; i++)
        {
            Tap(button.transform.position);
            // 1.5 seconds is 75 frames of 0.02 seconds, left for whatever the tap set going before
            // the sprite is read.
            EngineHost.Step(1.5f);
            Console.WriteLine($"after tap {i} on the dress button, the character wears: {character.GetComponent<SpriteRenderer>().sprite.name}");
        }

        EngineHost.Pointer(Screen(item.transform.position), true);
        EngineHost.Step();
        // The pointer stays held through each move, so every frame sends OnMouseDrag to the apple
        // picked at the press. Each step puts the pointer a tenth further along the line from (0,
        // 2) to the basket.
        for (int i = 1; i <= 10; i++)
        {
            EngineHost.Pointer(Screen(Vector3.Lerp(new Vector3(0, 2, 0), target.transform.position, i / 10f)), true);
            EngineHost.Step();
        }
        EngineHost.Pointer(Screen(target.transform.position), false);
        EngineHost.Step(2.5f);
        Console.WriteLine($"the apple's parent: {item.transform.parent.name}, its position: {item.transform.position}");

        Tap(next.transform.position);
        EngineHost.Step(1.5f);
        Console.WriteLine($"level loaded: {EngineHost.LoadedLevel}");
    }
}
