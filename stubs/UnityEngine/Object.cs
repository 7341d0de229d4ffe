/*
 * Stand-in for the Unity engine (5.x), not the engine: objects, components and the transform
 * hierarchy, with only the members that the game's scripts call and the engine's meaning.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Object
    {
        static int contatore;
        internal int id = ++contatore;
        internal bool distrutto;
        string nome;

        public virtual string name { get { return nome; } set { nome = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.distrutto;
        }

        // Come nel motore, un oggetto distrutto è uguale a null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Host.daDistruggere.Add(obj);
        }

        public static Object Instantiate(Object original)
        {
            GameObject modello = original as GameObject;
            // Only a GameObject can be cloned here: any other Object, a component included, throws
            // as if it were null, whereas Unity clones a component's GameObject and returns the
            // copied component.
            if (!modello)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            List<MonoBehaviour> nuovi = new List<MonoBehaviour>();
            GameObject copia = Copia(modello, null, nuovi);
            copia.name = modello.name + "(Clone)";
            foreach (MonoBehaviour b in nuovi)
            {
                // Awake runs on every cloned behaviour, inactive objects included, while Unity
                // delays Awake for an inactive object until it becomes active.
                Host.Chiama(b, "Awake", null);
            }
            return copia;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The clone is placed only after Awake has run, so Awake sees the template's local
            // pose; Unity places the clone before Awake.
            GameObject copia = (GameObject)Instantiate(original);
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        static GameObject Copia(GameObject modello, Transform padre, List<MonoBehaviour> nuovi)
        {
            GameObject copia = new GameObject(modello.name) { tag = modello.tag };
            copia.SetActive(modello.activeSelf);
            copia.transform.parent = padre;
            copia.transform.localPosition = modello.transform.localPosition;
            copia.transform.localRotation = modello.transform.localRotation;
            copia.transform.localScale = modello.transform.localScale;
            foreach (Component c in modello.componenti.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.MemberwiseClone();
                k.id = ++contatore;
                k.gameObject = copia;
                copia.componenti.Add(k);
                if (k is MonoBehaviour b)
                {
                    b.avviato = false;
                    nuovi.Add(b);
                }
            }
            foreach (Transform figlio in modello.transform.figli)
            {
                Copia(figlio.gameObject, copia.transform, nuovi);
            }
            return copia;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componenti = new List<Component>();
        bool attivo = true;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            componenti.Add(transform);
            Host.scena.Add(this);
        }

        public bool activeSelf { get { return attivo; } }

        public bool activeInHierarchy
        {
            get { return attivo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, while Unity also sends OnEnable or OnDisable to the object's
            // behaviours.
            attivo = value;
        }

        public T GetComponent<T>()
        {
            return componenti.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T trovato = GetComponent<T>();
            foreach (Transform figlio in transform.figli)
            {
                if (trovato == null && figlio.gameObject.activeSelf)
                {
                    trovato = figlio.gameObject.GetComponentInChildren<T>();
                }
            }
            return trovato;
        }

        public T GetComponentInParent<T>()
        {
            T trovato = GetComponent<T>();
            return trovato == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : trovato;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            componenti.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.Chiama(b, "Awake", null);
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Host.Invia(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool ricevuto = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                ricevuto |= Host.Invia(t.gameObject, methodName, value);
            }
            if (!ricevuto && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return Host.scena.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.scena.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessageUpwards(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends no OnEnable or OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool avviato;
    }

    public class Transform : Component
    {
        internal Transform padre;
        internal readonly List<Transform> figli = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return padre; } set { SetParent(value); } }

        public int childCount { get { return figli.Count; } }

        public Vector3 lossyScale
        {
            get { return padre == null ? localScale : Vector3.Scale(padre.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return padre == null ? localPosition : padre.position + padre.rotation * Vector3.Scale(padre.lossyScale, localPosition); }
            set
            {
                if (padre == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 p = Quaternion.Inverse(padre.rotation) * (value - padre.position), s = padre.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return padre == null ? localRotation : padre.rotation * localRotation; }
            set { localRotation = (padre == null ? value : Quaternion.Inverse(padre.rotation) * value).Normalizzato(); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (padre != null)
            {
                padre.figli.Remove(this);
            }
            padre = p;
            if (p != null)
            {
                p.figli.Add(this);
            }
            position = pos;
            rotation = rot;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = (localRotation * Quaternion.Euler(eulers)).Normalizzato();
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 1e-5f)
            {
                rotation = Quaternion.LookRotation(worldPosition - position);
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> archivio = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object trovato;
            return archivio.TryGetValue(path, out trovato) ? trovato : null;
        }

        // Solo per l'host: conserva un asset sotto path, fuori dalla scena.
        public static void Store(string path, Object asset)
        {
            archivio[path] = asset;
            if (asset is GameObject g)
            {
                Host.TogliDallaScena(g);
            }
        }

        internal static void Svuota()
        {
            archivio.Clear();
        }
    }
}
