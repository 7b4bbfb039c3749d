// Stand-in for Unity's UnityEngine.Camera (no rendering): a simple perspective projection for screen/viewport points.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float aspect => (float)Screen.width / Screen.height;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Rendering.OpaqueSortMode opaqueSortMode { get; set; }

        // The enabled camera tagged "MainCamera" (else the first enabled camera).
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
                // Unity gives null when no enabled camera carries the MainCamera tag; this stub
                // falls back to the first enabled camera instead.
                return cams.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic)
                return new Vector3(0.5f + local.x / (2 * orthographicSize * aspect), 0.5f + local.y / (2 * orthographicSize), local.z);
            float halfH = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (local.z == 0 ? 1e-5f : local.z);
            return new Vector3(0.5f + local.x / (2 * halfH * aspect), 0.5f + local.y / (2 * halfH), local.z);
        }
    }
}
namespace UnityEngine.Rendering
{
    public enum OpaqueSortMode { Default, FrontToBack, NoDistanceSort }
}
