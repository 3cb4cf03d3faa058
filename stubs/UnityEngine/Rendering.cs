// Stand-in for the Unity engine's rendering and audio types: they hold their settings and play
// state; nothing draws and nothing sounds.
namespace UnityEngine
{
  public class Camera : Behaviour
  {
    public float fieldOfView = 60f;
    public Color backgroundColor;
    public Rect rect = new Rect(0, 0, 1, 1);
  }

  public class Light : Behaviour { public Color color; }

  public class Shader : Object
  {
    /// <summary>
    /// Any name gives a new shader here, unlike Unity, which gives null for a shader it can't find.
    /// </summary>
    public static Shader Find(string name) => new Shader { name = name };
  }

  public class Material : Object
  {
    public Shader shader;
    public Material(Shader shader) { this.shader = shader; }
  }

  public class Mesh : Object
  {
    public Vector3[] vertices = new Vector3[0];
    public int[] triangles = new int[0];
  }

  public class MeshFilter : Component { public Mesh sharedMesh; }

  public class MeshRenderer : Component
  {
    public Material sharedMaterial;
    /// <summary>
    /// Reading material gives the shared one itself, unlike Unity, which gives the object its own
    /// copy.
    /// </summary>
    public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
  }

  public class ParticleSystem : Component { public float startLifetime = 1f; }

  public class Texture2D : Object { public Texture2D(int width, int height) { } }

  public class Sprite : Object
  {
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
  }

  public class CanvasGroup : Component { }

  public class AudioClip : Object
  {
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;
    public bool playOnAwake = true;
    public Audio.AudioMixerGroup outputAudioMixerGroup;
    public bool isPlaying;
    /// <summary>The clip this source last played.</summary>
    public AudioClip lastPlayed;
    public void Play() { isPlaying = true; lastPlayed = clip; }
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
  }

  public static class AudioListener { public static bool pause; }
}

namespace UnityEngine.Audio
{
  public class AudioMixerGroup : Object { }
}
