// Stand-in for the Unity engine: audio clips and sources that only track what plays and for how long (no sound output).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; private set; }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;
        bool paused;

        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float time { get; private set; }

        public AudioClip clip
        {
            get { return current; }
            set { if (value != current) Stop(); current = value; }
        }

        public void Play()
        {
            if (current == null) return;
            if (!paused) time = 0f;
            paused = false;
            isPlaying = true;
        }

        // A paused source keeps its place; the next Play goes on from there.
        public void Pause() { if (isPlaying) paused = true; isPlaying = false; }

        public void Stop() { isPlaying = false; paused = false; time = 0f; }

        internal void EngineTick(float dt)
        {
            if (!isPlaying || AudioListener.pause) return;
            if (current == null) { Stop(); return; }
            time += dt;
            if (time < current.length) return;
            if (loop && current.length > 0f) time %= current.length;
            else Stop();
        }
    }
}
