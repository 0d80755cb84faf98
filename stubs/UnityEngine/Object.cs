// Unity 引擎的替身 (a stand-in for Unity)：物体、组件与 Instantiate / Destroy，只有脚本和 example/ 用到的成员。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        //和 Unity 一样：已销毁的物体等于 null
        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// 帧末才移除
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is not null)
                Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject finds nothing here, while Unity
        /// returns active GameObjects too.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();

        /// <summary>
        /// 复制物体和子物体，组件重新创建，公有与 [SerializeField] 字段照抄：指向原物体内部的引用改指副本，[Serializable] 的普通对象复制一份
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c)
                    CopyFields(c, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.activeSelf = false;
            copy.transform.parent = parent;
            map[original] = copy;
            foreach (Component c in original.components)
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map).activeSelf = child.gameObject.activeSelf;
            return copy;
        }

        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value?.GetType();
            // Lists, arrays and other core-library values fall through and are shared by original
            // and clone, whereas Unity gives each clone its own copy. [Serializable] classes get
            // only a shallow copy here, while Unity copies them deeply.
            if (t != null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// 激活时，新进入层级激活状态的脚本按创建顺序 Awake
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy)
                Engine.Wake();
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>
    /// 世界坐标 = 父物体坐标 + localPosition（不算旋转与缩放）
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent keeps localPosition, so the world position moves with the new
            // parent, whereas Unity's parent setter keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
    }
}
