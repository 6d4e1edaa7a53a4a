// Stand-in for the Unity engine, not the engine: 2D physics with axis-aligned boxes only, no real
// physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Vector2 min => (Vector2)transform.position + offset - size / 2;
        internal Vector2 max => (Vector2)transform.position + offset + size / 2;
        internal Rigidbody2D body => GetComponent<Rigidbody2D>();
    }

    public class Collision2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        internal Vector2? moveTo;

        public void MovePosition(Vector2 position) => moveTo = position;

        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        int value;

        public static int NameToLayer(string name)
        {
            if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = layers.Count + 7;
            return layer;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The enabled boxes of active objects on the layers in the mask (all layers by default).
        static List<BoxCollider2D> Boxes(int layerMask = -1) =>
            GameObject.all.Where(g => g.live && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            foreach (BoxCollider2D b in Boxes(layerMask))
            {
                Vector2 min = b.min, max = b.max;
                float enter = 0, exit = distance;
                Vector2 normal = -d;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (v == 0)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        normal = axis == 0 ? new Vector2(-Math.Sign(v), 0) : new Vector2(0, -Math.Sign(v));
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || enter >= bestT) continue;
                bestT = enter;
                best = new RaycastHit2D { collider = b, normal = normal };
            }
            return best;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Boxes(layerMask).Where(b => Vector2.Distance(point, new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y))) <= radius)
                .ToArray();

        // The physics step of the frame loop: moves the bodies, pushes them out of what they may not
        // enter, then tells the scripts what touches.
        internal static void Step()
        {
            foreach (Rigidbody2D r in GameObject.all.Where(g => g.live).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                Transform t = r.transform;
                if (r.moveTo != null) t.position = new Vector3(r.moveTo.Value.x, r.moveTo.Value.y, t.position.z);
                else if (!r.isKinematic)
                {
                    r.velocity += Vector2.up * (-9.81f * r.gravityScale * Time.deltaTime);
                    t.position += (Vector3)(r.velocity * Time.deltaTime);
                }
                r.moveTo = null;
            }

            List<BoxCollider2D> boxes = Boxes();
            foreach (BoxCollider2D a in boxes)
            {
                Rigidbody2D r = a.body;
                if (a.isTrigger || r == null || r.isKinematic) continue;
                foreach (BoxCollider2D s in boxes)
                {
                    if (s.isTrigger || s.gameObject == a.gameObject || (s.body != null && !s.body.isKinematic)) continue;
                    float ox = Math.Min(a.max.x, s.max.x) - Math.Max(a.min.x, s.min.x);
                    float oy = Math.Min(a.max.y, s.max.y) - Math.Max(a.min.y, s.min.y);
                    if (ox <= 0 || oy <= 0) continue;
                    Vector2 away = (a.min + a.max) - (s.min + s.max);
                    if (ox < oy)
                    {
                        a.transform.position += new Vector3(away.x < 0 ? -ox : ox, 0, 0);
                        r.velocity.x = 0;
                    }
                    else
                    {
                        a.transform.position += new Vector3(0, away.y < 0 ? -oy : oy, 0);
                        r.velocity.y = 0;
                    }
                }
            }

            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || (a.body == null && b.body == null)) continue;
                    float gx = Math.Max(a.min.x - b.max.x, b.min.x - a.max.x);
                    float gy = Math.Max(a.min.y - b.max.y, b.min.y - a.max.y);
                    if (gx > 0.01f || gy > 0.01f) continue;
                    if (!a.isTrigger && !b.isTrigger) Tell(a, b, "OnCollisionStay2D", new Collision2D(), new Collision2D());
                    else if (now.Add((a, b)) && !touching.Contains((a, b))) Tell(a, b, "OnTriggerEnter2D", b, a);
                }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching)
                if (!now.Contains((a, b))) Tell(a, b, "OnTriggerExit2D", b, a);
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message, object toA, object toB)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, toA);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, toB);
        }
    }
}
