// A stand-in for the Unity engine: audio clips and sources that write what they play to the host's
// log, and Resources that finds files in Resources/ beside the program.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("[play] " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Log("[stop] " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot) => Engine.Log("[sound] " + oneShot?.name);
    }

    public static class Resources
    {
        /// <summary>The file of that name in Resources/ beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(folder)
                && Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path);
            return found ? new T { name = path } : null;
        }
    }
}
