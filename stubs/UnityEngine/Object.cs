// Stand-in for Unity: UnityEngine.Object. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;

        internal readonly int id = ++lastId;
        internal bool destroyed;
        internal string objectName;

        public string name
        {
            get { return this is Component component ? component.gameObject.objectName : objectName; }
            set
            {
                if (this is Component component)
                {
                    component.gameObject.objectName = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && !exists.destroyed;
        }

        public override bool Equals(object other)
        {
            if (other is Object unityObject)
            {
                return this == unityObject;
            }
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        /// <summary>
        /// Gives just the name, while Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Copy(original as GameObject, position, parent);
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject == null)
            {
                return;
            }
            if (gameObject.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            gameObject.sceneName = Engine.KeptSceneName;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindAnyObjectByType<T>();
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Engine.Objects)
            {
                if (!includeInactive && !gameObject.activeInHierarchy)
                {
                    continue;
                }
                found.AddRange(gameObject.components.OfType<T>());
            }
            return found.ToArray();
        }
    }
}
