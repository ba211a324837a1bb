// Stand-in for the Unity engine (not the real engine): colliders as axis-aligned world boxes, Rigidbody moved by its velocity, WheelCollider pose.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Centre and half extents of the box in world space, the box's turn taken into the extents.</summary>
        internal void WorldBox(out Vector3 c, out Vector3 extents)
        {
            c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Quaternion r = transform.rotation;
            Vector3 ex = r * new Vector3(size.x * s.x * 0.5f, 0f, 0f);
            Vector3 ey = r * new Vector3(0f, size.y * s.y * 0.5f, 0f);
            Vector3 ez = r * new Vector3(0f, 0f, size.z * s.z * 0.5f);
            extents = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x),
                Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y),
                Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
        }

        internal bool Overlaps(BoxCollider other)
        {
            WorldBox(out Vector3 a, out Vector3 ea);
            other.WorldBox(out Vector3 b, out Vector3 eb);
            return Math.Abs(a.x - b.x) < ea.x + eb.x && Math.Abs(a.y - b.y) < ea.y + eb.y && Math.Abs(a.z - b.z) < ea.z + eb.z;
        }
    }

    /// <summary>No forces or collisions: each frame the object moves by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
    }

    public class WheelCollider : Collider
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }
}
