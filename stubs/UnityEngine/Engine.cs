// Stand-in for Unity's engine: the frame loop, scenes, time, input and the host's services. Engine is
// the host's side of it: the start registers the scenes it builds and drives the frames.
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string sceneToLoad;
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        // The old objects go, level time restarts and the scene the host built under that name is made.
        public static void Load(string name)
        {
            objects.Clear();
            behaviours.Clear();
            contacts.Clear();
            Time.timeSinceLevelLoad = 0;
            scene = name;
            scenes[name]();
        }

        // Takes an object and its children out of the scene at once (the host keeps prefabs so).
        public static void Remove(GameObject g)
        {
            g.transform.parent = null;
            Forget(g);
        }

        static void Forget(GameObject g)
        {
            objects.Remove(g);
            behaviours.RemoveAll(b => b.gameObject == g);
            foreach (Transform child in g.transform.children)
            {
                Forget(child.gameObject);
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }

            var touching = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> boxes = Physics.Boxes().ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Boxes that touch here call OnCollisionEnter on every script of both objects,
                    // with no rigid body needed. Unity sends collision messages only when one of
                    // the pair has a non-kinematic Rigidbody.
                    if (Physics.Touch(boxes[i], boxes[j]) && touching.Add((boxes[i], boxes[j])) && !contacts.Contains((boxes[i], boxes[j])))
                    {
                        Collide(boxes[i], boxes[j]);
                        Collide(boxes[j], boxes[i]);
                    }
                }
            }
            contacts = touching;

            foreach (MonoBehaviour b in behaviours.ToList())
            {
                Call(b, "Update");
            }
            foreach (GameObject g in destroyed)
            {
                Remove(g);
            }
            destroyed.Clear();
            Input.keysDown.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
                sceneToLoad = null;
            }
        }

        static void Collide(BoxCollider box, BoxCollider other)
        {
            foreach (MonoBehaviour b in box.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(b, "OnCollisionEnter", new Collision { transform = other.transform });
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set gives 0 here. Unity throws ArgumentException for an axis not
        /// set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// The body is empty here, while Unity draws this line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
