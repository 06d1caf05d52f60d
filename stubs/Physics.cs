// Stand-in for Unity's physics (UnityEngine): Rigidbody, Collider and BoxCollider, with a small
// step: gravity, moves that stop at solid boxes, and OnTriggerEnter for new overlaps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Step()
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
            var colliders = live.SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
            float dt = Time.deltaTime;
            foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.useGravity) body.velocity.y -= 9.81f * dt;
                var own = colliders.Where(c => !c.isTrigger && Under(c.transform, body.transform)).ToList();
                var others = colliders.Where(c => !c.isTrigger && !Under(c.transform, body.transform)).ToList();
                for (int axis = 0; axis < 3; axis++)
                {
                    var before = body.transform.localPosition;
                    var moved = before;
                    moved[axis] += body.velocity[axis] * dt;
                    body.transform.localPosition = moved;
                    if (own.Any(o => others.Any(c => Overlap(o, c))))
                    {
                        body.transform.localPosition = before;
                        var v = body.velocity;
                        v[axis] = 0;
                        body.velocity = v;
                    }
                }
            }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    // Trigger pairs fire here without any Rigidbody, whereas Unity sends trigger
                    // messages only when one side has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || a.transform.root == b.transform.root || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Enter(a.gameObject, b);
                    Enter(b.gameObject, a);
                }
            touching = now;
        }

        static void Enter(GameObject g, Collider other)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.Live) b.Send("OnTriggerEnter", other);
        }

        static bool Under(Transform t, Transform top) => t == top || (t.parent != null && Under(t.parent, top));

        /// <summary>
        /// Boxes stay axis-aligned and ignore the transform's rotation, unlike Unity's BoxCollider,
        /// which turns with its transform.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            for (int i = 0; i < 3; i++)
                if (aMin[i] >= bMax[i] || bMin[i] >= aMax[i]) return false;
            return true;
        }
    }
}
