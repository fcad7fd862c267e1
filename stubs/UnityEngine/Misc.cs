// A stand-in for the Unity engine: the camera, sprites, the editor's gizmos, UI images and the video
// namespace, plainly.
namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
    }

    /// <summary>Editor drawing: nothing to do here.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(0, 0, 0, 1);
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}
