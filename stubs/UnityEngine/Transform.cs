// Stand-in for Unity's Transform: positions add up along the parent chain, Euler angles are kept
// as they are set (no rotation of children, no scaling of positions). Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Vector3 worldAngles = eulerAngles;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldAngles;
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                if (wasActive) Engine.Deactivate(gameObject);
                else Engine.Activate(gameObject);
            }
        }

        public Transform root { get { return parentTransform ? parentTransform.root : this; } }

        public Vector3 position
        {
            get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform ? value - parentTransform.position : value; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform ? parentTransform.eulerAngles + localEulerAngles : localEulerAngles; }
            set { localEulerAngles = parentTransform ? value - parentTransform.eulerAngles : value; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Vector3 forward
        {
            get
            {
                Vector3 e = eulerAngles * Mathf.Deg2Rad;
                return new Vector3(Mathf.Sin(e.y) * Mathf.Cos(e.x), -Mathf.Sin(e.x), Mathf.Cos(e.y) * Mathf.Cos(e.x));
            }
        }

        public Vector3 right
        {
            // Uses only the y angle, so the z angle (roll) never tilts this vector as it does in
            // Unity.
            get { float y = eulerAngles.y * Mathf.Deg2Rad; return new Vector3(Mathf.Cos(y), 0, -Mathf.Sin(y)); }
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.magnitude == 0) return;
            float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(Mathf.Repeat(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, 360f), Mathf.Repeat(Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 360f), 0);
        }

        public void Translate(float x, float y, float z)
        {
            position += right * x + Vector3.up * y + forward * z;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis.normalized, v = position - point;
            float r = angle * Mathf.Deg2Rad, cos = Mathf.Cos(r), sin = Mathf.Sin(r);
            position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
            // Orientation changes by adding axis × angle to the Euler angles, not by composing a
            // rotation as Unity does, so it matches Unity only for simple cases such as a turn
            // about the up axis.
            eulerAngles += k * angle;
        }

        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
    }
}
