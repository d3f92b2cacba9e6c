// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;

        public Transform transform { get; }

        /// <summary>Naming typeof(RectTransform) among the components makes it a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.gameObjects.Add(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating runs Awake (first time) and OnEnable; deactivating runs OnDisable and stops coroutines.</summary>
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            parentActive &= !Engine.loading;
            if (value)
            {
                m_Active = true;
                if (parentActive) Engine.Wake(this);
            }
            else
            {
                if (parentActive) Engine.Sleep(this);
                m_Active = false;
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (!Engine.loading && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.m_GameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) Engine.EmptyArrays(component);
            return component;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.gameObjects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awoken && behaviour.live != value && gameObject.activeInHierarchy)
                {
                    behaviour.live = value;
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine { owner = this, routine = routine });

        /// <summary>Starts the method of that name, which must return an IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no such method leaves method null, so this throws a
            // NullReferenceException, where Unity logs an error and starts nothing; neither
            // overload checks that the object is active, though Unity refuses to start a coroutine
            // on an inactive object.
            var method = Engine.FindMethod(GetType(), methodName);
            return Engine.Start(new Coroutine { owner = this, routine = (IEnumerator)method.Invoke(this, null), methodName = methodName });
        }

        public void StopCoroutine(IEnumerator routine) => Engine.Stop(c => c.owner == this && c.routine == routine);

        public void StopCoroutine(string methodName) => Engine.Stop(c => c.owner == this && c.methodName == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitFor;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
