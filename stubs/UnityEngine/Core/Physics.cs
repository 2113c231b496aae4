// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collider, BoxCollider, Camera (Unity 4 API): no physics; see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        /// <summary>
        /// Origin and direction are dropped, unlike Unity's Ray, which keeps them.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    // Every Raycast in the frames of an EngineHost.TouchCollider(c) hits c (if enabled, active and in the layer mask).
    public sealed class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = new RaycastHit();
            Collider c = Input.TouchedCollider;
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                return false;
            hitInfo.m_Collider = c;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                    if (((Camera)o).enabled && ((Camera)o).tag == "MainCamera")
                        return (Camera)o;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                    if (((Camera)o).enabled)
                        list.Add((Camera)o);
                return list.ToArray();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Gives an empty ray for every point, unlike Unity, which projects the point through
            // the camera.
            return new Ray();
        }
    }
}
