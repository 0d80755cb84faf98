// Unity 引擎的替身 (a stand-in for Unity)：精灵、声音、震动、存档、资源、日志与 UI，只有用到的成员。
// 这里没有声音设备：播放写一行 "♪ 片段名"。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// 空白占位精灵：只有名字和以世界单位计的大小
    /// </summary>
    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, whereas Unity resets it when the clip
        /// finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("♪ " + clip?.name);
        }

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("♪ " + clip.name);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("((震动))");
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Quit only raises quitting and returns, leaving the process running, whereas Unity closes
        /// the player application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// 存在用户本地应用数据目录下的一个文件里，下次启动还在
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GarbageSorting", "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>
        /// 从输出目录的 Resources/ 读出同名文件，没有就是 null
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// 这里不做 UI 点击检测：按钮由命令按下
    /// </summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject() => false;
    }
}
