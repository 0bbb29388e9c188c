// Stand-in for the Unity engine (not Unity): the transform hierarchy, with rotation about Z only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Vector3 localScl = Vector3.one;
        internal float localRotZ;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        /// <summary>
        /// Only the Z angle is kept: X and Y are dropped on set and read back as zero. Unity keeps
        /// a full 3D rotation.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return new Vector3(0, 0, localRotZ); }
            set { localRotZ = Normalize(value.z); }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Normalize(WorldRotZ)); }
            set { localRotZ = Normalize(value.z - (parentTransform == null ? 0 : parentTransform.WorldRotZ)); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScl;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        internal float WorldRotZ { get { return localRotZ + (parentTransform == null ? 0 : parentTransform.WorldRotZ); } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }

        /// <summary>Keeps the world position, rotation and scale, as SetParent(p) does in Unity.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPos = position;
            float worldRot = WorldRotZ;
            Vector3 worldScale = lossyScale;
            bool wasActive = owner.activeInHierarchy;

            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);

            localRotZ = Normalize(worldRot - (newParent == null ? 0 : newParent.WorldRotZ));
            Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
            localScl = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
            position = worldPos;

            if (wasActive != owner.activeInHierarchy) PlayerLoop.ActivationChanged(owner, !wasActive);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Rotate(new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z), localRotZ) + localPos;
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPos;
            v = Rotate(v, -localRotZ);
            return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
        }

        public void Rotate(Vector3 eulers) { localRotZ = Normalize(localRotZ + eulers.z); }

        /// <summary>Moves along the object's own axes, turned by its rotation but not scaled.</summary>
        public void Translate(Vector3 translation) { position += Rotate(translation, WorldRotZ); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            if (degrees == 0) return v;
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        static float Normalize(float degrees)
        {
            float d = degrees % 360f;
            return d < 0 ? d + 360f : d;
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain stored values that move nothing. In Unity, setting them changes the
        /// rect's anchored position and size.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
