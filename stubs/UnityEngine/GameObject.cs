// Stand-in for Unity: UnityEngine.GameObject, with its components, tag, scene and active state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;
        internal string sceneName;

        public GameObject(string name)
        {
            objectName = name;
            sceneName = Engine.activeScene;
            transform = new Transform();
            transform.owner = this;
            transform.awoken = true;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Scene scene => new Scene(Root.sceneName);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public void SetActive(bool value)
        {
            Engine.SetActive(this, value);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            components.Add(component);
            Engine.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Matches only the object's own name, unlike Unity, where a name containing "/" is read as
        /// a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.objectName == name);
        }

        /// <summary>
        /// A tag that is not defined simply matches nothing in this stub, giving null here and an
        /// empty array in FindGameObjectsWithTag, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }
}
