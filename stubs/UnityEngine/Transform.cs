/*
 * Stand-in for the engine's Transform: a plain model in which a child's world position is its
 * parent's world position plus its local position, and one euler rotation serves both world and
 * local angles. Not the engine's code.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Quaternion rotation { get => new Quaternion { euler = localEulerAngles }; set => localEulerAngles = value.euler; }

        /// <summary>(1, 0, 0) turned by the euler angles, in the engine's order: z, then x, then y.</summary>
        public Vector3 right
        {
            get
            {
                double x = localEulerAngles.x * Math.PI / 180, y = localEulerAngles.y * Math.PI / 180, z = localEulerAngles.z * Math.PI / 180;
                double vx = Math.Cos(z), vy = Math.Sin(z) * Math.Cos(x), vz = Math.Sin(z) * Math.Sin(x);
                return new Vector3((float)(vx * Math.Cos(y) + vz * Math.Sin(y)), (float)vy, (float)(vz * Math.Cos(y) - vx * Math.Sin(y)));
            }
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);

        internal override void Cloned() => children = new List<Transform>();
    }
}
