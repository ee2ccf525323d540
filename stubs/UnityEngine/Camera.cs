// Stand-in for the Unity engine's Camera (orthographic, looking along +z, no rotation) and Screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Kept as set; the projection is always orthographic.
        [field: SerializeField] public bool orthographic { get; set; } = true;

        [field: SerializeField] public float orthographicSize { get; set; } = 5f;

        public static Camera main => EngineLoop.behaviours.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            var center = transform.position;
            return new Vector3(center.x + (point.x - 0.5f) * 2 * HalfWidth, center.y + (point.y - 0.5f) * 2 * orthographicSize, center.z + point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var center = transform.position;
            return new Vector3(((point.x - center.x) / (2 * HalfWidth) + 0.5f) * Screen.width,
                ((point.y - center.y) / (2 * orthographicSize) + 0.5f) * Screen.height, point.z - center.z);
        }
    }

    /// <summary>
    /// Screen size is fixed at 1080 wide by 1920 high in this stub, whereas Unity's Screen.width
    /// and Screen.height report the current window or display size in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }
}
