// Stand-in for Unity's Camera: Camera.main and a real perspective/orthographic projection from the camera's transform.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.s_cameras)
                    if (!c.m_destroyed && c.enabled && c.CompareTag("MainCamera") && c.gameObject.IsActiveScene) return c;
                return null;
            }
        }

        // Half extents of the view at distance 1 (perspective) or overall (orthographic).
        void HalfView(out float hx, out float hy)
        {
            hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hx = hy * aspect;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            HalfView(out float hx, out float hy);
            float div = orthographic ? 1f : local.z;
            float nx = local.x / (hx * div), ny = local.y / (hy * div);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            HalfView(out float hx, out float hy);
            float nx = 2f * position.x / Screen.width - 1f, ny = 2f * position.y / Screen.height - 1f;
            float mul = orthographic ? 1f : position.z;
            return t.position + t.rotation * new Vector3(nx * hx * mul, ny * hy * mul, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
    }
}
