/*
 * Stand-in for the engine's rendering, sound and device services. Nothing is drawn or heard:
 * each prints one line where it would show or sound. Materials, sprites and clips are blank
 * placeholders. PlayerPrefs keeps its values in a small text file, whose path is the setting
 * PLAYERPREFS_FILE (default PlayerPrefs.txt in the working folder). Not the engine's code.
 */
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        /// <summary>The first read gives this renderer its own copy of its material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", color = sharedMaterial.color };
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }

        public Bounds bounds => new Bounds { center = transform.position };
        internal override void Cloned() => ownMaterial = false;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Component
    {
        public static Camera main =>
            Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A fixed scale: 100 pixels a unit around the centre of a 1080 x 1920 screen, z ahead of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - 540) / 100, (p.y - 960) / 100, p.z);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"sound {name}: {clip?.name}");
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"sound {name}: {oneShot.name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"particles {name}");
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"open {url}");
    }

    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static string[][] Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToArray() : new string[0][];

        public static bool HasKey(string key) => Read().Any(p => p[0] == key);
        public static int GetInt(string key) => Read().Where(p => p[0] == key).Select(p => int.Parse(p[1])).FirstOrDefault();

        public static void SetInt(string key, int value) =>
            File.WriteAllLines(path, Read().Where(p => p[0] != key).Select(p => p[0] + "=" + p[1]).Append(key + "=" + value));
    }
}
