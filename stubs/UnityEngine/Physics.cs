/*
 * Stand-in for the Unity engine (5.x), not the engine: plain physics with no rigid-body
 * simulation. Every enabled collider is the axis-aligned box around its transform's position, as
 * large as its world scale; rays, overlaps and triggers work on those boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Vector3 normal;

        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal Vector3 Minimo { get { return transform.position - Mezzo; } }
        internal Vector3 Massimo { get { return transform.position + Mezzo; } }

        Vector3 Mezzo
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z)) / 2; }
        }

        internal static List<Collider> Attivi()
        {
            return Host.Componenti<Collider>().Where(c => c.enabled).ToList();
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // Si ferma sul piano del terreno, y = 0.
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            // Only the y = 0 plane grounds or stops the controller, while Unity's controller also
            // collides with other colliders.
            isGrounded = p.y <= 0;
            if (isGrounded)
            {
                p.y = 0;
            }
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destinazione;

        public bool SetDestination(Vector3 target)
        {
            // Every target is accepted with true, and the agent then walks straight toward it with
            // no path; Unity returns false when no path can be found.
            destinazione = target;
            return true;
        }

        internal void Cammina(float deltaTime)
        {
            if (enabled && destinazione.HasValue)
            {
                Vector3 verso = destinazione.Value - transform.position;
                transform.position += verso.magnitude <= speed * deltaTime ? verso : verso.normalized * speed * deltaTime;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return Host.Componenti<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * t, 1);
            // The ray starts at the camera's position, whereas Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> coppie = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.magnitude == 0)
            {
                return false;
            }
            foreach (Collider c in Collider.Attivi().Where(c => !c.isTrigger))
            {
                Vector3 min = c.Minimo, max = c.Massimo;
                float entrata = float.MinValue, uscita = float.MaxValue;
                int asse = 0;
                bool dentro = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    dentro &= o > min[i] && o < max[i];
                    if (MathF.Abs(d) < 1e-7f)
                    {
                        uscita = o < min[i] || o > max[i] ? float.MinValue : uscita;
                        continue;
                    }
                    float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                    if (MathF.Min(t1, t2) > entrata)
                    {
                        entrata = MathF.Min(t1, t2);
                        asse = i;
                    }
                    uscita = MathF.Min(uscita, MathF.Max(t1, t2));
                }
                if (dentro || entrata > uscita || entrata < 0 || entrata > maxDistance || (hitInfo.collider && entrata >= hitInfo.distance))
                {
                    continue;
                }
                Vector3 normale = Vector3.zero;
                normale.x = asse == 0 ? -MathF.Sign(ray.direction.x) : 0;
                normale.y = asse == 1 ? -MathF.Sign(ray.direction.y) : 0;
                normale.z = asse == 2 ? -MathF.Sign(ray.direction.z) : 0;
                hitInfo = new RaycastHit { collider = c, distance = entrata, point = ray.origin + ray.direction * entrata, normal = normale };
            }
            return hitInfo.collider;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Collider.Attivi().Where(c => Vicino(c, position, radius)).ToArray();
        }

        static bool Vicino(Collider c, Vector3 p, float raggio)
        {
            Vector3 min = c.Minimo, max = c.Massimo;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(p, q) <= raggio;
        }

        static bool Sovrapposti(Collider a, Collider b)
        {
            Vector3 amin = a.Minimo, amax = a.Massimo, bmin = b.Minimo, bmax = b.Massimo;
            for (int i = 0; i < 3; i++)
            {
                if (amax[i] <= bmin[i] || bmax[i] <= amin[i])
                {
                    return false;
                }
            }
            return true;
        }

        // Il passo della fisica: corpi rigidi, agenti e messaggi dei trigger.
        internal static void Passo(float deltaTime)
        {
            foreach (Rigidbody r in Host.Componenti<Rigidbody>())
            {
                // Velocity moves the body with no gravity, drag or collision response, unlike
                // Unity's Rigidbody.
                r.transform.position += r.velocity * deltaTime;
            }
            foreach (NavMeshAgent a in Host.Componenti<NavMeshAgent>())
            {
                a.Cammina(deltaTime);
            }
            List<Collider> attivi = Collider.Attivi();
            HashSet<(Collider, Collider)> ora = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < attivi.Count; i++)
            {
                for (int j = i + 1; j < attivi.Count; j++)
                {
                    Collider a = attivi[i], b = attivi[j];
                    // Trigger messages need no Rigidbody here, while Unity sends them only when
                    // one of the two has a Rigidbody or CharacterController.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Sovrapposti(a, b))
                    {
                        ora.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in ora)
            {
                string messaggio = coppie.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Host.Invia(a.gameObject, messaggio, b);
                Host.Invia(b.gameObject, messaggio, a);
            }
            foreach ((Collider a, Collider b) in coppie.Where(c => !ora.Contains(c)))
            {
                Host.Invia(a.gameObject, "OnTriggerExit", b);
                Host.Invia(b.gameObject, "OnTriggerExit", a);
            }
            coppie = ora;
        }

        internal static void Svuota()
        {
            coppie.Clear();
        }
    }
}
