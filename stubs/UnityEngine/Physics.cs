// Stand-in for Unity's engine: physics on axis-aligned boxes, with no rigid bodies.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public class Collision
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest box that the ray enters within maxDistance; a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction * (1 / direction.magnitude);
            float nearest = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Boxes())
            {
                (Vector3 min, Vector3 max) = Bounds(box);
                float enter = 0, exit = nearest;
                bool inside = true;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    inside &= origin[i] > min[i] && origin[i] < max[i];
                    if (d[i] == 0)
                    {
                        enter = origin[i] < min[i] || origin[i] > max[i] ? float.PositiveInfinity : enter;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit)
                {
                    nearest = enter;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + d * enter, transform = box.transform };
                }
            }
            return found;
        }

        internal static IEnumerable<BoxCollider> Boxes() =>
            Engine.objects.Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null);

        internal static (Vector3, Vector3) Bounds(BoxCollider box)
        {
            // The box ignores the object's rotation and scale here. Unity's BoxCollider turns and
            // scales with its transform.
            Vector3 c = box.transform.position + box.center, half = box.size * 0.5f;
            return (c - half, c + half);
        }

        internal static bool Touch(BoxCollider a, BoxCollider b)
        {
            (Vector3 aMin, Vector3 aMax) = Bounds(a);
            (Vector3 bMin, Vector3 bMax) = Bounds(b);
            for (int i = 0; i < 3; i++)
            {
                if (aMin[i] > bMax[i] || bMin[i] > aMax[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
