// Part of the plain stand-in for the Unity engine: Transform, a hierarchy of local poses with world poses derived from the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale, and works out world values on
    /// every read by walking up the parent chain, so setting a world position or rotation turns it
    /// back into the parent's space. Reparenting moves the transform between child lists and by
    /// default keeps its world pose. It then activates or deactivates the GameObject when its
    /// active-in-hierarchy state flips.
    /// </summary>
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
            if (!wasActive && gameObject.activeInHierarchy)
            {
                Engine.Activate(gameObject);
            }
            else if (wasActive && !gameObject.activeInHierarchy)
            {
                Engine.Deactivate(gameObject);
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Direct children by name, inactive ones too; "a/b" walks down a path.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.children.Find(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>
        /// Maps a point through world position, rotation and lossyScale only. Unity applies the
        /// full local-to-world matrix, so under a rotated parent with non-uniform scale Unity's
        /// result can be skewed while this one never is. InverseTransformPoint undoes only this
        /// simpler mapping.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }
    }
}
