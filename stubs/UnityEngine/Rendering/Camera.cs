// Stand-in for Unity (UnityEngine.Camera): keeps its settings and projects points between world, viewport and screen
// with Unity's perspective and orthographic matrices (the screen's size comes from Screen). It renders nothing.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;

    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        Matrix4x4? customProjection;

        public Camera() { cameras.Add(this); }

        // The first enabled camera tagged "MainCamera" among the active objects of the scenes; as the scenes are not
        // built here, else the first enabled camera.
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c.destroyed);
                Camera[] live = cameras.Where(c => c.enabled && c.gameObject != null && c.gameObject.IsLive).ToArray();
                return live.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? live.FirstOrDefault();
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        float Aspect => PixelRect.height > 0f ? PixelRect.width / PixelRect.height : 1f;

        // Unity's matrices: camera space looks down -z (OpenGL's convention); the projection maps the view to -1..1.
        Matrix4x4 WorldToCamera
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
                m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
                return m;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection.HasValue) return customProjection.Value;
                float n = nearClipPlane, f = farClipPlane;
                var p = new Matrix4x4();
                if (orthographic)
                {
                    p.m00 = 1f / (orthographicSize * Aspect);
                    p.m11 = 1f / orthographicSize;
                    p.m22 = -2f / (f - n);
                    p.m23 = -(f + n) / (f - n);
                    p.m33 = 1f;
                }
                else
                {
                    float cot = 1f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    p.m00 = cot / Aspect;
                    p.m11 = cot;
                    p.m22 = -(f + n) / (f - n);
                    p.m23 = -2f * f * n / (f - n);
                    p.m32 = -1f;
                }
                return p;
            }
            set => customProjection = value;
        }

        public void ResetProjectionMatrix() => customProjection = null;

        // Viewport z is the distance in front of the camera, in world units.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = WorldToCamera.MultiplyPoint3x4(position);
            Matrix4x4 p = projectionMatrix;
            float w = p.m30 * v.x + p.m31 * v.y + p.m32 * v.z + p.m33;
            if (Mathf.Abs(w) < 1e-6f) w = 1e-6f;
            Vector3 clip = p.MultiplyPoint3x4(v) / w;
            return new Vector3(clip.x * 0.5f + 0.5f, clip.y * 0.5f + 0.5f, -v.z);
        }

        // The point on the viewport position's line of sight at that distance in front of the camera.
        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 inverse = projectionMatrix.inverse;
            var ndc = new Vector3(position.x * 2f - 1f, position.y * 2f - 1f, -1f);
            Vector3 a = inverse.MultiplyPoint(ndc);
            ndc.z = 1f;
            Vector3 b = inverse.MultiplyPoint(ndc);
            float t = Mathf.Abs(b.z - a.z) < 1e-9f ? 0f : (-position.z - a.z) / (b.z - a.z);
            return WorldToCamera.inverse.MultiplyPoint3x4(a + (b - a) * t);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = PixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = PixelRect;
            return ViewportToWorldPoint(new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z));
        }
    }
}
