// Stand-in for Unity's engine: the components that the scripts use. There is no screen and no sound
// device: they only keep their state, for the host to show.
namespace UnityEngine
{
    public class Canvas : Component
    {
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Animator : Component
    {
        public float speed = 1;
        public string state;

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.black;
    }
}
