// Part of the plain stand-in for the Unity engine: particle systems. There is no renderer: a
// system only keeps when it was played, and counts as alive for its duration after that.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // For the host: how long a system stays alive after Play, in seconds of Time.time.
        public float duration = 5f;
        // Plays when its object wakes (is loaded, instantiated or activated).
        public bool playOnAwake;
        bool playing;
        float startTime;

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() { playing = false; }

        public bool isPlaying => playing && Time.time - startTime < duration;

        public bool IsAlive(bool withChildren)
        {
            if (isPlaying)
                return true;
            if (withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                {
                    if (ps != this && ps.isPlaying)
                        return true;
                }
            }
            return false;
        }
    }
}
