// Part of the plain stand-in for the Unity engine: audio. There is no sound device: the classes
// only keep state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // For the host.
        public AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        // An enabled source with a clip plays when its object wakes (is loaded, instantiated or activated).
        public bool playOnAwake;
        float vol = 1f;
        bool playing;

        public float volume
        {
            get => vol;
            set => vol = Mathf.Clamp01(value);
        }

        // Nothing is heard, so a source plays from Play until Stop.
        public bool isPlaying => playing;

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
