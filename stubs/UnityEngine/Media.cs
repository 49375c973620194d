// Stand-in for the Unity engine: sound, animation state, renderers, materials and shaders.
// Sound plays in time but makes no noise; nothing is drawn and no animation clip plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float delay;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float time { get; set; }
        public bool isPlaying => playing;
        // The last clip given to PlayOneShot, so a host can tell which source played it.
        public AudioClip oneShotClip { get; private set; }

        public void Play()
        {
            playing = clip != null;
            delay = 0;
            time = 0;
        }

        public void PlayDelayed(float delay)
        {
            Play();
            this.delay = delay;
        }

        public void Stop()
        {
            playing = false;
            time = 0;
        }

        /// <summary>
        /// PlayOneShot here only records the clip and starts no playback time.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => oneShotClip = clip;

        // Sound runs in real time, whatever the time scale.
        internal void Advance(float seconds)
        {
            if (!playing) return;
            if (delay > 0)
            {
                delay -= seconds;
                return;
            }
            time += seconds;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    // Keeps its parameters and the normalized time of its state; clips are not played.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        float normalizedTime;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        /// <summary>
        /// The trigger stays set here because no transition ever consumes it, while Unity resets a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        /// <summary>
        /// stateName and layer are ignored and normalizedTime is only stored. It never advances
        /// here, while Unity moves it on as the state plays.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => this.normalizedTime = normalizedTime;
        /// <summary>
        /// layerIndex is ignored, so every layer reports the one stored time.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = normalizedTime };

        // host: stands for a behaviour put on the state in the animator controller asset.
        public void AddStateBehaviour(StateMachineBehaviour behaviour) => behaviours.Add(behaviour);

        internal void UpdateStates()
        {
            foreach (StateMachineBehaviour b in behaviours) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }

    public sealed class Sprite : Object { }

    public sealed class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : default;
    }

    public class Renderer : Component
    {
        Dictionary<string, object> block = new Dictionary<string, object>();

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.values = new Dictionary<string, object>(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = new Dictionary<string, object>(properties.values);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Shader : Object
    {
        // Finds a shader file of the project by the name it declares; null when there is none.
        public static Shader Find(string name)
        {
            foreach (string file in Directory.EnumerateFiles(EngineLoop.projectFolder, "*.shader", SearchOption.AllDirectories))
            {
                Match m = Regex.Match(File.ReadAllText(file), "(?m)^\\s*Shader\\s+\"([^\"]+)\"");
                if (m.Success && m.Groups[1].Value == name) return new Shader { name = name };
            }
            return null;
        }
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader { get; }

        public Material(Shader shader)
        {
            this.shader = shader ?? throw new ArgumentNullException(nameof(shader));
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
    }

    public class Texture : Object { }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }
    }

    // Nothing is drawn: the last blit's material and pass are kept for a host to read.
    public static class Graphics
    {
        public static Material lastBlitMaterial { get; private set; }
        public static int lastBlitPass { get; private set; }

        public static void Blit(Texture source, RenderTexture dest) => Blit(source, dest, null);

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            lastBlitMaterial = mat;
            lastBlitPass = pass;
        }
    }
}
