// Stand-in for Unity's built-in components and assets (renderers, colliders, camera, audio, animator, sprites, textures).
// Drawing and sound are not done: these classes keep the state that the scripts set and read. Not Unity's source.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component { }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }
        /// <summary>
        /// Bounds here scale the box by lossyScale but ignore rotation, while Unity's bounds
        /// enclose the rotated box, so a turned collider is smaller here.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored, so this is only a point test against bounds, with hits in
        /// scene order. Unity casts along the direction and sorts hits by distance.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            EngineHost.Colliders().Where(c => c.bounds.Contains(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    public class Camera : Behaviour
    {
        internal const float ScreenWidth = 1600, ScreenHeight = 1000;
        public float orthographicSize { get; set; } = 5;
        public float aspect { get; set; } = ScreenWidth / ScreenHeight;
        public static Camera main => EngineHost.Scene().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / ScreenWidth * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / ScreenHeight * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        public float speed { get; set; } = 1;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.ints = new Dictionary<string, int>(ints);
            return a;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        public AudioClip clip { get; set; }
        public bool isPlaying => playing && clip != null && EngineHost.audioTime - startedAt < clip.length;
        public void Play() { playing = true; startedAt = EngineHost.audioTime; }
        public void Stop() => playing = false;
        /// <summary>
        /// Pause is the same as Stop in this stub, and Play restarts from the beginning; in Unity,
        /// a paused source keeps its place and UnPause resumes it.
        /// </summary>
        public void Pause() => playing = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1;
    }

    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
        {
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
        }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, textureRect = rect, name = texture?.name };
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
        public enum BlockingObjects { None, TwoD, ThreeD, All }
        public BlockingObjects blockingObjects { get; set; }
    }
}
