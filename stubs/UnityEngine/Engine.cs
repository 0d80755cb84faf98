// Unity 引擎的替身 (a stand-in for Unity)：一帧的运行（生命周期、Invoke、2D 触发器、帧末销毁）、输入、相机与射线。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// 宿主（example/ 与测试）驱动引擎的入口
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// 一帧：Start、Update、到期的 Invoke、2D 触发器，然后移除销毁的物体，结束鼠标的按下/抬起
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            var all = components.OfType<MonoBehaviour>().ToList();
            foreach (var b in all.Where(b => b.awoken && !b.started && Running(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in all.Where(b => b.started && Running(b)))
                Call(b, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed)
                    Call(i.target, i.method);
            }
            // Trigger messages here come once per frame, after Update and any due Invokes, whereas
            // Unity sends them from the physics step before Update.
            Triggers();
            foreach (Object o in destroyQueue.ToList())
                Remove(o);
            destroyQueue.Clear();
            Input.down = Input.up = false;
        }

        /// <summary>
        /// 鼠标，屏幕像素；按住的状态改变时，下一帧里 GetMouseButtonDown/Up 为真
        /// </summary>
        public static void Mouse(float x, float y, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (held != Input.held)
            {
                Input.held = Input.down = held;
                Input.up = !held;
            }
        }

        /// <summary>
        /// 卸下整个场景，重新开始
        /// </summary>
        public static void Clear()
        {
            foreach (Component c in components.ToList())
                Remove(c.gameObject);
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            Time.time = 0;
            Input.held = Input.down = Input.up = false;
        }

        internal static void Wake()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        static bool Running(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        static void Remove(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                    Remove(child.gameObject);
                g.transform.parent = null;
                foreach (Component c in g.components.ToList())
                    Remove(c);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            o.destroyed = true;
        }

        //2D 触发器：盒子是同一物体上 SpriteRenderer 的精灵，以物体位置为中心
        static void Triggers()
        {
            // No Rigidbody2D is needed here: any two enabled colliders with a trigger between them
            // get messages, whereas Unity needs a Rigidbody2D on one of them.
            var colliders = components.OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int k = i + 1; k < colliders.Count; k++)
                    if ((colliders[i].isTrigger || colliders[k].isTrigger) && Overlap(colliders[i], colliders[k]))
                        now.Add((colliders[i], colliders[k]));
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 sa = Size(a), sb = Size(b), d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (sa.x + sb.x) / 2 && Math.Abs(d.y) < (sa.y + sb.y) / 2;
        }

        static Vector3 Size(Component c) => c.GetComponent<SpriteRenderer>()?.sprite?.bounds.size ?? Vector3.zero;

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.gameObject.destroyed)
                    foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(b, message, other);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool held, down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button index is ignored, so every button reports the one held state, whereas Unity
        /// tracks each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>
    /// 正交相机，沿 +z 看
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class PolygonCollider2D : Collider2D { }

    public static class Physics
    {
        /// <summary>
        /// 沿 +z 的射线碰到的最近的 BoxCollider（盒子为物体位置周围的 size），只看 layerMask 里的层
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            // Only BoxColliders are tested, and ray.direction is ignored, so the ray always runs
            // along +z from its origin; Unity's Raycast follows the given direction and hits any
            // 3D collider.
            hit = default;
            foreach (BoxCollider box in Engine.components.OfType<BoxCollider>())
            {
                Vector3 p = box.transform.position, s = box.size;
                float distance = p.z - s.z / 2 - ray.origin.z;
                if (box.enabled && box.gameObject.activeInHierarchy && (layerMask & 1 << box.gameObject.layer) != 0
                    && Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2
                    && distance >= 0 && distance <= maxDistance && (hit.collider == null || distance < hit.distance))
                    hit = new RaycastHit { collider = box, distance = distance };
            }
            return hit.collider != null;
        }
    }
}
