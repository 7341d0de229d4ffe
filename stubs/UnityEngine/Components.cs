/*
 * Stand-in for the Unity engine (5.x), not the engine: animator parameters, sound, lights,
 * materials, render settings and text, with no renderer and no sound device. Sounds played are
 * recorded, for the host to read.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    // Il valore impostato sotto name, o quello di default se non lo è mai stato.
    static class Parametri
    {
        internal static T Leggi<T>(this Dictionary<string, object> parametri, string name)
        {
            object valore;
            return parametri.TryGetValue(name, out valore) ? (T)valore : default(T);
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        readonly string stato;

        internal AnimatorStateInfo(string stato)
        {
            this.stato = stato;
        }

        public bool IsName(string name)
        {
            return name == stato;
        }
    }

    // Non suona clip e non lancia eventi di animazione: li manda l'host con SendMessage.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parametri = new Dictionary<string, object>();
        readonly Dictionary<int, float> pesi = new Dictionary<int, float>();
        string stato;

        // Solo per l'host: quanti layer ha il controller, e il root motion del frame.
        public int layerCount { get; set; } = 1;
        public Vector3 deltaPosition { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetBool(string name, bool value) { parametri[name] = value; }
        public bool GetBool(string name) { return parametri.Leggi<bool>(name); }
        public void SetInteger(string name, int value) { parametri[name] = value; }
        public int GetInteger(string name) { return parametri.Leggi<int>(name); }
        public void SetFloat(string name, float value) { parametri[name] = value; }
        public float GetFloat(string name) { return parametri.Leggi<float>(name); }
        public void SetTrigger(string name) { parametri[name] = true; }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float attuale = GetFloat(name);
            SetFloat(name, dampTime <= 0 ? value : attuale + (value - attuale) * Mathf.Clamp(deltaTime / dampTime, 0, 1));
        }

        public void SetLayerWeight(int layerIndex, float weight) { pesi[layerIndex] = weight; }

        public float GetLayerWeight(int layerIndex)
        {
            float peso;
            return pesi.TryGetValue(layerIndex, out peso) ? peso : 0;
        }

        public void Play(string stateName) { stato = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stato);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Solo per l'host: ogni clip suonata, in ordine.
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;

        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { played.Add(clip); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color;
    }

    public class LensFlare : Behaviour
    {
        public float brightness;
        public Color color;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> proprietà = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { proprietà[name] = value; }
        public void SetColor(string name, Color value) { proprietà[name] = value; }

        public float GetFloat(string name) { return proprietà.Leggi<float>(name); }
        public Color GetColor(string name) { return proprietà.Leggi<Color>(name); }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; }
        public static Color fogColor { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
