// Stand-in for the Unity engine (UnityEngine.Camera, Ray, RaycastHit, Physics, Collider).
// The camera maps the screen orthographically, 100 pixels a unit, with the screen centre at the camera's position;
// a collider is a sphere of its radius round its object's position.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The enabled camera of the active object named "Main Camera".
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.HierarchyOrder())
                    if (go.name == "Main Camera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / 100f, c.y + (s.y - Screen.height / 2f) / 100f, c.z + s.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * 100f + Screen.width / 2f, (p.y - c.y) * 100f + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);

        // The nearest enabled collider on an active object; like Unity, one that the ray starts inside is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (var go in Engine.HierarchyOrder())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var col in go.GetComponents<Collider>())
                {
                    if (!col.enabled) continue;
                    Vector3 toOrigin = ray.origin - go.transform.position;
                    float b = Vector3.Dot(toOrigin, ray.direction);
                    float disc = b * b - (toOrigin.sqrMagnitude - col.radius * col.radius);
                    if (disc < 0) continue;
                    float t = -b - Mathf.Sqrt(disc);
                    if (t < 0 || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                    hitInfo = new RaycastHit { collider = col, distance = t };
                    found = true;
                }
            }
            return found;
        }
    }
}
