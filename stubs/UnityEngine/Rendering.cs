// Stands in for the Unity engine's rendering and animation: nothing is drawn or animated, the
// objects only record what they are told (animator state and time, sprite, particles playing,
// colour). Also the coroutine yield instructions.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state = "";
        public float normalizedTime;

        public void Play(string stateName) { Play(stateName, 0, 0); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }

        /// <summary>Hash 0 means the current state, the only hash the scripts pass.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class AnimationClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader) { name = shader.name; }

        public bool SetPass(int pass) { return true; }
    }

    /// <summary>Immediate-mode drawing; draws nothing here.</summary>
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Color(Color c) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public class Canvas : Behaviour
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }
}
