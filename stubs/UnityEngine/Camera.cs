// Stands in for the Unity engine's cameras and physics queries: Camera (projection only, nothing is
// rendered), Ray, RaycastHit, Physics.Raycast and box colliders.
namespace UnityEngine
{
    /// <summary>Looks along its own +z, perspective (fieldOfView) or orthographic (orthographicSize).</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Player.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        static float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Half the view's height at distance z.</summary>
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * System.Math.PI / 360) * z;
        }

        Vector3 Local(float nx, float ny, float z)
        {
            float h = HalfHeight(z);
            return new Vector3(nx * h * aspect, ny * h, z);
        }

        /// <summary>
        /// The ray starts on the camera's own plane, at its position when perspective, and
        /// nearClipPlane is never read; Unity starts screen rays on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * Local(nx, ny, 0), transform.rotation * new Vector3(0, 0, 1));
            return new Ray(transform.position, transform.rotation * Local(nx, ny, 1));
        }

        /// <summary>z is the distance from the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * Local(position.x * 2 - 1, position.y * 2 - 1, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider on an active object along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (var go in Player.objects)
                foreach (var c in go.components)
                    if (c is Collider collider && collider.live && collider.Raycast(ray, out var hit, float.MaxValue) && (!any || hit.distance < hitInfo.distance))
                    {
                        hitInfo = hit;
                        any = true;
                    }
            return any;
        }
    }

    public abstract class Collider : Behaviour
    {
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }

    /// <summary>A box of size around center in the object's space, so it follows its scale and rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            var scale = transform.lossyScale;
            if (scale.x == 0 || scale.y == 0 || scale.z == 0) return false;
            var o = transform.InverseTransformPoint(ray.origin) - center;
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float[] origin = { o.x, o.y, o.z }, direction = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(direction[i]) < 1e-9f)
                {
                    if (System.Math.Abs(origin[i]) > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / direction[i], t2 = (half[i] - origin[i]) / direction[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo = new RaycastHit { collider = this, distance = near, point = ray.origin + ray.direction * near };
            return true;
        }
    }
}
