// Stand-in for Unity's engine: objects, components and transforms, with Instantiate and Destroy.
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// With no == overload, a destroyed object stays non-null here. Unity's Object compares equal
    /// to null once destroyed.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            // The original is cast to GameObject, so passing a single component throws here.
            // Unity's Instantiate also copies a component and returns the copy.
            GameObject copy = Copy((GameObject)original, copies);
            // Fields that point into the original point into the copy instead.
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is object v && copies.TryGetValue(v, out object to))
                        {
                            f.SetValue(c, to);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)c.MemberwiseClone();
                copies[c] = clone;
                copy.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Copy(child.gameObject, copies).transform;
                childCopy.parent = copy.transform;
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
            }
            return copy;
        }

        // Removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            // The cast throws for a component here. Unity's Destroy also removes a single
            // component from its object.
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // Setting the parent keeps the place and turn in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This matches only a direct child's exact name. Unity's Transform.Find also takes a path
        /// such as a/b through nested children.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(forward);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
