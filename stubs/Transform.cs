// Stand-in for the Unity engine's Transform and RectTransform. World values ignore rotation:
// position is the parent's position plus the local position times the parent's lossy scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale and derives world position and lossy scale through
    /// the parent chain with rotation ignored, unlike Unity, where a parent's rotation also turns
    /// the child's world position; reparenting keeps the world position and scale unless told not
    /// to.
    /// </summary>
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        /// <summary>Each angle in [0, 360).</summary>
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Transform parent { get => m_Parent; set => SetParent(value); }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                var scale = m_Parent.lossyScale;
                var offset = value - m_Parent.position;
                m_LocalPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? offset.z : offset.z / scale.z);
            }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index) => m_Children[index];

        /// <summary>A direct child of that name, active or not.</summary>
        public Transform Find(string name) => m_Children.Find(c => c.name == name);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            var world = position;
            var scale = lossyScale;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                var parentScale = parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
            }
            if (Engine.loading || wasActive == gameObject.activeInHierarchy) return;
            if (wasActive) Engine.Sleep(gameObject);
            else Engine.Wake(gameObject);
        }

        /// <summary>Drawn last, so it is above its siblings.</summary>
        public void SetAsLastSibling()
        {
            if (m_Parent != null) { m_Parent.m_Children.Remove(this); m_Parent.m_Children.Add(this); }
            else { Engine.gameObjects.Remove(gameObject); Engine.gameObjects.Add(gameObject); }
        }
    }

    /// <summary>UI objects have one instead of a Transform; its rect is centred on its position.</summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        public Rect rect => new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y);
    }
}
