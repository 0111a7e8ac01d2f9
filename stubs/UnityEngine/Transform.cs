// Stand-in for UnityEngine.Transform, flattened to 2D: a child moves, scales, flips and turns with its parent
// (rotation is the angle about z).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        Transform 父;
        internal readonly List<Transform> 子 = new List<Transform>();

        public Transform parent => 父;
        public int childCount => 子.Count;
        public Transform GetChild(int index) => 子[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            父?.子.Remove(this);
            父 = p;
            p?.子.Add(this);
            if (worldPositionStays) position = world;
        }

        float 世界角度 => localEulerAngles.z + (父 == null ? 0 : 父.世界角度);
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = 父 == null ? Vector3.one : 父.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        static Vector3 转(Vector3 v, float 角度)
        {
            double r = 角度 * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        /// <summary>
        /// Scales by this transform's own localScale only, while Unity's TransformPoint applies
        /// every ancestor's scale as well, so results differ once a parent is scaled.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return position + 转(scaled, 世界角度);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = 转(p - position, -世界角度);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public Vector3 position
        {
            get => 父 == null ? localPosition : 父.TransformPoint(localPosition);
            set => localPosition = 父 == null ? value : 父.InverseTransformPoint(value);
        }

        public Vector3 up
        {
            set
            {
                float 角 = (float)(Math.Atan2(-value.x, value.y) * 180.0 / Math.PI);
                localEulerAngles.z = 角 - (父 == null ? 0 : 父.世界角度);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
            => position += relativeTo == Space.World ? translation : 转(translation, 世界角度);

        /// <summary>
        /// relativeTo is ignored and the angles are simply added, whereas Unity rotates in the
        /// space given.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => localEulerAngles += eulers;
    }
}
