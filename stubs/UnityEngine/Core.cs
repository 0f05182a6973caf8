// Stand-in for the game engine's core types (UnityEngine): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        string m_strName;

        /// <summary>
        /// Each component keeps its own name here; in Unity, a component's name is its GameObject's
        /// name.
        /// </summary>
        public string name { get => m_strName; set => m_strName = value; }

        /// <summary>
        /// Destruction happens at once here, unlike Unity, which delays it until after the current
        /// Update loop; a destroyed object also never compares equal to null here, as Unity's
        /// overloaded == makes it.
        /// </summary>
        public static void Destroy(Object a_obj)
        {
            a_obj?._Destroy();
        }

        internal virtual void _Destroy() { }
    }

    public class GameObject : Object
    {
        internal List<Component> m_listComponents = new List<Component>();
        Transform m_transform;
        bool m_bActive = true;
        bool m_bDestroyed;

        public GameObject() : this("GameObject") { }

        public GameObject(string a_strName)
        {
            name = a_strName;
            AddComponent(typeof(Transform));
        }

        public Transform transform => m_transform;
        public bool activeSelf => m_bActive;

        /// <summary>
        /// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
        /// components.
        /// </summary>
        public void SetActive(bool a_bActive)
        {
            m_bActive = a_bActive;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // The one Transform is returned again instead of adding a second.
        public Component AddComponent(Type a_type)
        {
            if (m_transform != null && typeof(Transform).IsAssignableFrom(a_type))
            {
                return m_transform;
            }
            Component.ms_objAdding = this;
            Component comp;
            try
            {
                comp = (Component)Activator.CreateInstance(a_type, true);
            }
            finally
            {
                Component.ms_objAdding = null;
            }
            m_listComponents.Add(comp);
            if (comp is Transform trans)
            {
                m_transform = trans;
            }
            return comp;
        }

        public T GetComponent<T>()
        {
            foreach (Component comp in m_listComponents)
            {
                if (comp is T found)
                {
                    return found;
                }
            }
            return default;
        }

        // Calls the argument-less method of that name, public or not, on every component having one.
        public void SendMessage(string a_strMethodName)
        {
            // A missing receiver is ignored here, whereas Unity's default RequireReceiver option
            // logs an error.
            foreach (Component comp in m_listComponents.ToArray())
            {
                for (Type type = comp.GetType(); type != null; type = type.BaseType)
                {
                    MethodInfo method = type.GetMethod(a_strMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        method.Invoke(comp, BindingFlags.DoNotWrapExceptions, null, null, null);
                        break;
                    }
                }
            }
        }

        internal override void _Destroy()
        {
            if (m_bDestroyed)
            {
                return;
            }
            m_bDestroyed = true;
            m_transform.SetParent(null, true);
            foreach (Transform child in m_transform.m_listChildren.ToArray())
            {
                Destroy(child.gameObject);
            }
        }
    }

    public class Component : Object
    {
        [ThreadStatic] internal static GameObject ms_objAdding;
        GameObject m_gameObject;

        public Component()
        {
            m_gameObject = ms_objAdding;
        }

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;

        internal override void _Destroy()
        {
            if (!(this is Transform))
            {
                m_gameObject?.m_listComponents.Remove(this);
            }
        }
    }

    // Translation-only hierarchy: the world position is the parent's plus localPosition.
    public class Transform : Component
    {
        Transform m_parent;
        internal List<Transform> m_listChildren = new List<Transform>();
        Vector3 m_vec3LocalPosition;
        Quaternion m_quatRotation = Quaternion.identity;
        Vector3 m_vec3LocalScale = Vector3.one;

        public Transform parent => m_parent;

        public Vector3 localPosition { get => m_vec3LocalPosition; set => m_vec3LocalPosition = value; }

        public Vector3 position
        {
            get => m_parent == null ? m_vec3LocalPosition : m_parent.position + m_vec3LocalPosition;
            set => m_vec3LocalPosition = m_parent == null ? value : value - m_parent.position;
        }

        public Quaternion rotation { get => m_quatRotation; set => m_quatRotation = value; }
        public Vector3 localScale { get => m_vec3LocalScale; set => m_vec3LocalScale = value; }

        public void SetParent(Transform a_parent)
        {
            SetParent(a_parent, true);
        }

        public void SetParent(Transform a_parent, bool a_bWorldPositionStays)
        {
            Vector3 world = position;
            m_parent?.m_listChildren.Remove(this);
            m_parent = a_parent;
            a_parent?.m_listChildren.Add(this);
            if (a_bWorldPositionStays)
            {
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public delegate void ReapplyDrivenProperties(RectTransform driven);
    }

    public class Behaviour : Component { }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the end before returning.
        public Coroutine StartCoroutine(IEnumerator a_routine)
        {
            _Run(a_routine);
            return new Coroutine();
        }

        static void _Run(IEnumerator a_routine)
        {
            while (a_routine.MoveNext())
            {
                // A yielded null is stepped past at once, unlike Unity, which resumes after it on
                // the next frame.
                if (a_routine.Current is IEnumerator nested)
                {
                    _Run(nested);
                }
                else if (a_routine.Current is AsyncOperation op)
                {
                    while (!op.isDone)
                    {
                        Thread.Sleep(1);
                    }
                }
            }
        }
    }

    public class AsyncOperation
    {
        public virtual bool isDone => true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type a_type) => (ScriptableObject)Activator.CreateInstance(a_type, true);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        bool m_bOrthographic;
        float m_fOrthographicSize = 5f;
        Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        public bool orthographic { get => m_bOrthographic; set => m_bOrthographic = value; }
        public float orthographicSize { get => m_fOrthographicSize; set => m_fOrthographicSize = value; }
        public Rect rect { get => m_rect; set => m_rect = value; }

        // Orthographic projection through the viewport rect; the camera's rotation is not applied.
        public Vector3 ScreenToWorldPoint(Vector3 a_vec3Screen)
        {
            float fLeft = m_rect.x * Screen.width, fBottom = m_rect.y * Screen.height;
            float fWidth = m_rect.width * Screen.width, fHeight = m_rect.height * Screen.height;
            // The orthographic flag is not read, so a perspective camera maps the same way, unlike
            // Unity, which projects through its field of view.
            float fNdcX = (a_vec3Screen.x - fLeft) / fWidth * 2f - 1f;
            float fNdcY = (a_vec3Screen.y - fBottom) / fHeight * 2f - 1f;
            Vector3 pos = transform.position;
            return new Vector3(pos.x + fNdcX * m_fOrthographicSize * (fWidth / fHeight),
                pos.y + fNdcY * m_fOrthographicSize, pos.z + a_vec3Screen.z);
        }
    }
}
