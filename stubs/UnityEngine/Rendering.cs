// Stand-in for the game engine's rendering, sound, animation and immediate-mode GUI: plain
// components that keep what the game asked of them (nothing is drawn or heard), so a run can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetVertexCount(int count) { positionCount = count; }
        /// <summary>Points past the vertex count are dropped.</summary>
        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < points.Length && i < positions.Length; i++) points[i] = positions[i];
        }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>Alive until its duration has passed since it was made.</summary>
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        readonly float startTime = Time.time;
        public bool IsAlive() { return Time.time - startTime < duration; }
    }

    /// <summary>Keeps the state asked for; the host calls the animation events by name.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object
    {
        public int samples, channels, frequency;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    /// <summary>Keeps every clip played, in order; a source set to play on awake starts when it goes live.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        public void PlayOneShot(AudioClip shot) { played.Add(shot); }
        internal override void OnLive() { if (playOnAwake && clip && !isPlaying) Play(); }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public static class GUI
    {
        public struct Drawn
        {
            public Rect position;
            public Texture image;
            public Matrix4x4 matrix;
            public Color color;
        }

        /// <summary>Every texture drawn in this run, with the matrix and colour it was drawn with.</summary>
        public static readonly List<Drawn> drawn = new List<Drawn>();
        public static Color color = Color.white, contentColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new Drawn { position = position, image = image, matrix = matrix, color = color });
        }
    }

    public static class GUIUtility
    {
        /// <summary>Scales what GUI draws next about the pivot.</summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            GUI.matrix = Matrix4x4.Translate(pivot) * Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1)) * Matrix4x4.Translate(-pivot) * GUI.matrix;
        }

        /// <summary>Rotates what GUI draws next by angle degrees about the pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            GUI.matrix = Matrix4x4.Translate(pivot) * Matrix4x4.Rotate(Quaternion.Euler(0, 0, angle)) * Matrix4x4.Translate(-pivot) * GUI.matrix;
        }
    }
}
