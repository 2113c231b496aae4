// Stand-in for UnityEngine.Transform (Unity 4 API): values stored as given, world = local; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// There is no setter here, unlike Unity, where position and rotation can be set.
        /// </summary>
        public Vector3 position
        {
            get { return localPosition; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        void SetParent(Transform newParent)
        {
            if (parentTransform == newParent)
                return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.isAsset && !go.isAsset)
                    Engine.MakeAsset(go);
            }
            if (go.inScene && was != go.activeInHierarchy)
            {
                if (was)
                    Engine.Deactivate(go);
                else
                    Engine.Activate(go);
            }
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, flat) * 180.0 / Math.PI);
            localRotation = Quaternion.Euler(pitch, yaw, 0f);
        }
    }
}
