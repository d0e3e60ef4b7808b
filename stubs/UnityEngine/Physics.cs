// Stand-in for UnityEngine's physics: box colliders and triggers, rays, rigidbody velocity, the character controller, layers.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An axis-aligned box around the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// Ignores the transform's rotation and scale, unlike Unity, whose bounds enclose the
        /// rotated and scaled collider.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest collider the ray meets; one that holds the origin is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            // Every enabled collider counts, whatever its layer; Unity's default mask skips the
            // Ignore Raycast layer.
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = far + 1; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hit.collider != null;
        }
    }

    /// <summary>Moves as told and stands on the collider below it, a skin width above.</summary>
    public class CharacterController : Collider
    {
        public float skinWidth = 0.01f;
        public bool isGrounded;

        public CharacterController() { center = new Vector3(0, 1, 0); size = new Vector3(0.6f, 2, 0.6f); }

        /// <summary>
        /// Only snaps onto a collider found below; unlike Unity, it does not stop or slide against
        /// walls and returns no collision flags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            RaycastHit hit = default;
            isGrounded = motion.y <= 0 && Physics.Raycast(p + Vector3.up * 0.5f, Vector3.down, out hit, 0.5f + skinWidth);
            if (isGrounded) p.y = hit.point.y + skinWidth;
            transform.position = p;
        }
    }

    public struct LayerMask
    {
        /// <summary>The project's layer names, index = layer.</summary>
        public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public int value;
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static string LayerToName(int layer) { return layerNames[layer]; }
        public static int NameToLayer(string name) { return Array.IndexOf(layerNames, name); }
        public static int GetMask(params string[] names)
        {
            return names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        }
    }
}
