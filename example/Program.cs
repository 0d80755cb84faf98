// 启动：搭好场景，读标准输入的命令（一行一条），命令之间按 1/30 秒一帧运行游戏；输入结束或游戏退出时结束。
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances 1/30 s, so wait turns seconds into frames by multiplying by 30 and
    /// rounding: wait 1.5 runs 45 frames.
    /// </summary>
    const float FrameTime = 1 / 30f;
    static GameObject scene;
    static bool quit;

    public static void Main()
    {
        // Application.Quit raises quitting, which sets the flag; the loop then ends after the
        // current command, or at end of input.
        Application.quitting += () => quit = true;
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>
    /// 搭好场景，运行第一帧
    /// </summary>
    public static void Start()
    {
        scene = GameScene.Build();
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Empty pieces are dropped, so a blank or all-space line gives no words. FirstOrDefault
        // then returns null, which the first case ignores.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // Extra words become int arguments, so a non-integer argument makes int.Parse
                // throw. Each click is followed by one frame.
                Click(word[1], word.Skip(2).Select(s => (object)int.Parse(s)).ToArray());
                Engine.Frame(FrameTime);
                break;
            case "press":
            case "move":
                // press holds the button, and move keeps whatever hold state there was, so a drag
                // is press followed by moves. Engine.Mouse flags a down or up only when the hold
                // state changes.
                Engine.Mouse(float.Parse(word[1]), float.Parse(word[2]), word[0] == "press" || Input.GetMouseButton(0));
                Engine.Frame(FrameTime);
                break;
            case "release":
                // release keeps the last pointer position and only drops the button.
                Engine.Mouse(Input.mousePosition.x, Input.mousePosition.y, false);
                Engine.Frame(FrameTime);
                break;
            case "wait":
                for (int i = 0; i < Math.Round(float.Parse(word[1]) * 30) && !quit; i++)
                    Engine.Frame(FrameTime);
                break;
            case "show":
                Console.Write(Show(scene.transform, ""));
                break;
            default:
                Console.WriteLine("命令：click <组件>.<方法> [数]、press <x> <y>、move <x> <y>、release、wait <秒>、show");
                break;
        }
    }

    //界面按钮：调用场景里那个组件的公有方法，和按钮的 onClick 一样
    static void Click(string button, object[] args)
    {
        string[] part = button.Split('.');
        // The first part is looked up as a type name in the game's assembly, and the first active
        // instance receives the call. GetMethod without flags finds public methods only, and args
        // must match the method's parameters.
        Type type = typeof(GameControl).Assembly.GetType(part[0]);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        MethodInfo method = type?.GetMethod(part.Last());
        if (target == null || method == null)
            Console.WriteLine("没有这个按钮：" + button);
        else
            method.Invoke(target, args);
    }

    //屏幕：激活的窗口与面板、文字、图片（时间条的填充），看得见的精灵和它的屏幕坐标
    static string Show(Transform t, string indent)
    {
        // An inactive object hides its whole subtree. Otherwise children are rendered first, so a
        // node prints only if it or something below it shows text, an image or a sprite.
        if (!t.gameObject.activeSelf)
            return "";
        string below = "";
        for (int i = 0; i < t.childCount; i++)
            below += Show(t.GetChild(i), indent + "  ");
        string seen = "";
        var text = t.GetComponent<Text>();
        if (text != null && text.enabled)
            seen += $" “{text.text}”";
        var image = t.GetComponent<Image>();
        if (image != null && image.enabled)
            seen += $" [{image.sprite?.name}{(image.fillAmount < 1 ? $" {image.fillAmount * 100:0}%" : "")}]";
        var sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null)
        {
            // With the scene camera at (0, 0, -10), a bin at world (-3.6, -6) prints at (-3.6 /
            // 0.01 + 540, -6 / 0.01 + 960) = (180, 360).
            Vector3 p = Camera.main.WorldToScreenPoint(t.position);
            seen += $" <{sprite.sprite.name}> ({p.x:0}, {p.y:0})";
        }
        return seen == "" && below == "" ? "" : indent + t.name + seen + "\n" + below;
    }
}
