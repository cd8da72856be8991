// Part of the plain stand-in for the Unity engine: cameras, lights and global illumination.
// There is no display: a Camera only keeps its state and does the projection maths.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;    // vertical, in degrees
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        float TanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tanY = TanHalfFov;
            Vector3 local = new Vector3((2f * position.x - 1f) * tanY * aspect, (2f * position.y - 1f) * tanY, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        // For the host: the pixel a world point shows at, z being its depth along forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanY = TanHalfFov;
            float vx = (local.x / (local.z * tanY * aspect) + 1f) * 0.5f;
            float vy = (local.y / (local.z * tanY) + 1f) * 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, local.z);
        }
    }

    public class Light : Behaviour { }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }
}
