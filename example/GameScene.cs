// 场景：代替 Unity 编辑器保存的场景。先在未激活的根下建好物体、设好字段，再激活根，和 Unity 载入场景一样。
// 美术都是空白占位精灵，声音是只有名字的片段。
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Clears everything the engine holds, then builds every object under a root that stays
    /// inactive until the end. This keeps Awake from running while fields are still being filled
    /// in. Calling it again discards the previous scene first.
    /// </summary>
    public static GameObject Build()
    {
        Engine.Clear();
        // With no parent and activeSelf false, nothing below is active in the hierarchy, so
        // AddComponent wakes no script during the build.
        GameObject scene = Inactive("场景", null);
        Transform root = scene.transform;
        // Templates live under their own inactive object, which stays inactive after the root is
        // switched on. The Float and ItemPre templates therefore never Awake, Start or Update;
        // they are only copied.
        Transform prefabs = Inactive("预设", root).transform;

        //物品精灵：每条数据一个，以名字命名，大小不一
        JsonData data = JsonMapper.ToObject(Resources.Load(AllString.OcName).ToString());
        // The resource must be a JSON array whose entries each have a 名字 property. If no resource
        // file exists, Resources.Load gives null and the ToString call throws.
        var items = new List<Sprite>();
        // Sprite size cycles with the index through 0.8, 1.0 and 1.2 world units: i = 4 gives 4 %
        // 3 = 1, so 0.8 + 0.2 = 1.0 square.
        for (int i = 0; i < data.Count; i++)
            items.Add(new Sprite(data[i]["名字"].ToString(), 0.8f + i % 3 * 0.2f, 0.8f + i % 3 * 0.2f));

        var camera = Add<Camera>("Main Camera", root);
        // Camera.main looks for this tag, and Program.Show needs Camera.main to place sprites on
        // screen.
        camera.gameObject.tag = "MainCamera";
        // With a 1920-pixel screen height, 2 × 9.6 / 1920 = 0.01 world units per pixel. One unit
        // is then 100 pixels, and the view spans 10.8 by 19.2 units around the camera.
        camera.orthographicSize = 9.6f;
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraControle>().Ca = camera;

        //管理器
        Transform managers = Obj("管理器", root).transform;
        var bgm = Add<BgmController>("背景音乐", managers);
        bgm.bgmAS = bgm.gameObject.AddComponent<AudioSource>();
        bgm.bgmMap = new List<AudioClip> { Clip("背景音乐1"), Clip("背景音乐2") };
        var volume = bgm.gameObject.AddComponent<VolumeController>();
        // The volume control gets the music player's AudioSource rather than a second one, so both
        // act on one source. Its image is attached later, once the home panel exists.
        volume.bgmAs = bgm.bgmAS;
        volume.voSprite = new List<Sprite> { Blank("开"), Blank("关") };

        var sound = Add<SoundControl>("音效", managers);
        sound.AudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.ButtonDown.Add(Clip("按键"));
        sound.ItemDown.AddRange(new[] { Clip("放下1"), Clip("放下2") });
        sound.E.AddRange(new[] { Clip("错"), Clip("对") });

        // Once the root activates, Awake runs in component creation order, so the order of these
        // Add calls is the order in which the managers wake.
        Add<LoadData>("数据", managers);
        Add<RegulatorUI>("界面", managers);
        var game = Add<GameControl>("游戏", managers);
        var setting = Add<SettingContent>("设置", managers);

        var floats = Add<FloatControle>("飘落", managers);
        floats.AllFloat = Obj("飘落物", root).transform;
        var floatPre = Add<Float>("Float", prefabs);
        floatPre.MySR = floatPre.gameObject.AddComponent<SpriteRenderer>();
        floatPre.SonSR = Add<SpriteRenderer>("SonSR", floatPre.transform);
        floats.FloatPre = floatPre.gameObject;
        // Four falling styles. The x curve ends at ±0.01 or ±0.02 over its 0–8 span. The y value
        // goes from -0.03 to -0.12 over the same span, so the fall speeds up. The z value swings
        // from -spin to spin over 0–1.
        floats.AllMoveMode = new[] { Fall(-0.01f, 2), Fall(0.01f, -2), Fall(-0.02f, -3), Fall(0.02f, 3) };

        //玩法一：拖到垃圾桶
        var ic = Add<ItemControl>("玩法一", managers);
        setting.IC = ic;
        // The manager itself is active, but its content starts hidden, so nothing of this mode is
        // in the active hierarchy until Content is switched on.
        ic.Content = Inactive("玩法一内容", ic.transform);
        ic.ItemSpeed = 10;
        ic.ALLSprite = items;
        ic.AllItem = Obj("AllItem", ic.Content.transform, 0, 2).transform;
        ic.TargetItem = Add<Item>("TargetObj", ic.AllItem);
        ic.TargetObj = ic.TargetItem.gameObject;
        ic.TargetItem.MySprite = ic.TargetObj.AddComponent<SpriteRenderer>();
        // The engine's 2D trigger box takes its size from the SpriteRenderer on the same object,
        // so the target's box comes only from the sprite later put on MySprite; without one it
        // counts as zero size.
        ic.TargetObj.AddComponent<PolygonCollider2D>().isTrigger = true;
        Sprite right = Blank("✓"), wrong = Blank("✗");
        for (int i = 0; i < game.AllRubbish.Length; i++)
        {
            // One bin per AllRubbish slot, named after its RubbishType, in a row at y = -6 spaced
            // 2.4 apart: i = 0 sits at x = -3.6 and i = 3 at x = 3.6.
            var bin = Add<Rubbish>(((RubbishType)i).ToString(), ic.Content.transform, -3.6f + 2.4f * i, -6);
            bin.MyRubbish = (RubbishType)i;
            bin.MySprite = bin.gameObject.AddComponent<SpriteRenderer>();
            // A 2 by 2 sprite gives the bin a 2 by 2 trigger box, which is 200 by 200 pixels with
            // this camera.
            bin.MySprite.sprite = new Sprite(bin.name, 2, 2);
            bin.VerdictSprite = Add<SpriteRenderer>("VerdictSprite", bin.transform);
            bin.VerdictSprite.enabled = false;
            // All bins share the two verdict sprites made above, and the mistake icons later reuse
            // the same wrong sprite.
            bin.TrueSprite = right;
            bin.FalseSprite = wrong;
            bin.gameObject.AddComponent<PolygonCollider2D>().isTrigger = true;
            game.AllRubbish[i] = bin;
        }

        //玩法二：找出指定类型
        var ric = Add<RangeItemControl>("玩法二", managers);
        setting.RIC = ric;
        ric.Content = Inactive("玩法二内容", ric.transform);
        ric.AllItem = Obj("AllItem", ric.Content.transform).transform;
        // The two corners are local to the manager and span 8 by 14 world units.
        ric.ScopePs[0] = Obj("左下", ric.transform, -4, -7).transform;
        ric.ScopePs[1] = Obj("右上", ric.transform, 4, 7).transform;
        ric.WidthGrid = 6;
        ric.HighGrid = 8;
        ric.RunSpeed = 5;
        // This mask must match the layer given to the template's detection box below, because
        // Physics.Raycast only counts boxes whose layer bit is in the mask.
        ric.DetectionLayer = 1 << 8;
        ric.MaxTime = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 100));
        var itemPre = Add<Item>("ItemPre", prefabs);
        itemPre.gameObject.tag = RangeItemControl.PlayerTag;
        itemPre.MySprite = itemPre.gameObject.AddComponent<SpriteRenderer>();
        itemPre.MySprite.sprite = Blank("物品");
        // The BoxCollider sits on a child with the default 1 by 1 by 1 size. A ray from the camera
        // at z = -10 reaches a box centred at z = 0 at distance 0 - 0.5 + 10 = 9.5.
        itemPre.detection = Add<BoxCollider>("detection", itemPre.transform);
        itemPre.detection.gameObject.layer = 8;
        ric.ItemPre = itemPre.gameObject;

        //主页窗口
        var home = Add<HomepageUI>("主页", root);
        home.my_type = WindowType.Homepage;
        // The home panel is created active, so the home screen is what shows after the build,
        // while the play and game-over panels start hidden.
        home.target_panel = Obj("主页面板", home.transform);
        home.HelpOBJ = Label("帮助", home.target_panel.transform, "把垃圾分进它的垃圾桶：干垃圾、湿垃圾、有害垃圾、可回收物").gameObject;
        home.HelpOBJ.SetActive(false);
        // The volume icon starts with no sprite, so Show prints it as an empty bracket.
        volume.voImage = Icon("音量", home.target_panel.transform, null);
        var preview = Add<PreviewUI>("垃圾图鉴", home.transform);
        preview.Content = Inactive("图鉴面板", preview.transform);
        // Four preview pages, one for each RubbishType value 0 to 3, each named after its type;
        // the page image starts on the first.
        for (int i = 0; i < 4; i++)
            preview.AllPreview.Add(Blank((RubbishType)i + "图鉴"));
        preview.ShowImage = Icon("图鉴页", preview.Content.transform, preview.AllPreview[0]);

        //游戏中窗口
        var play = Add<InPlayUI>("游戏界面", root);
        play.my_type = WindowType.InPlay;
        play.target_panel = Inactive("游戏面板", play.transform);
        Transform hud = play.target_panel.transform;
        // HUD parts hang under the inactive play panel, so none of their scripts wake until that
        // panel is switched on.
        play.HintText = Label("提示", hud, "");
        var time = Add<TimeUI>("时间", hud);
        // Show prints this Image's fill as a percentage whenever fillAmount drops below 1.
        time.ChangeImage = Icon("时间条", time.transform, Blank("时间条"));
        time.MaxTime = 60;
        time.AddTimeNum = 3;
        var score = Add<ScoreUI>("分数", hud);
        score.ScoreText = score.gameObject.AddComponent<Text>();
        var blood = Add<BloodUI>("生命", hud);
        blood.BloodText = Label("血量", blood.transform, "");
        blood.Blood = blood.BloodText.gameObject;
        blood.MaxBlood = 3;
        blood.MinusNum = 1;
        var skip = Add<SkipUI>("跳过", hud);
        skip.ButtonOBJ = Label("跳过按钮", skip.transform, "跳过").gameObject;
        skip.MaxNum = 3;
        // The loop fills whatever length PlanImage already has on the component, giving each slot
        // its own icon under the skip button.
        for (int i = 0; i < skip.PlanImage.Length; i++)
            skip.PlanImage[i] = Icon("次数", skip.ButtonOBJ.transform, Blank("●"));
        var mistake = Add<MistakeUI>("错误", hud);
        mistake.ContentOBJ = Obj("错误图标", mistake.transform);
        mistake.AllImage = new GameObject[3];
        for (int i = 0; i < mistake.AllImage.Length; i++)
            mistake.AllImage[i] = Icon("错误", mistake.ContentOBJ.transform, wrong).gameObject;
        // The return-home label is placed inside the HUD, so it hides with the play panel.
        setting.mode2ToHomeButton = Label("返回主页", hud, "返回主页").gameObject;

        //结束窗口
        var over = Add<GameOverUI>("结束界面", root);
        over.Content = Inactive("结束面板", over.transform);
        over.AllItemGridObJ = Obj("错误列表", over.Content.transform);
        for (int i = 0; i < over.AllItemGrid.Length; i++)
        {
            // Grid names are numbered from 1, so slot 0 is named 错误1.
            var grid = Add<ItemGrid>("错误" + (i + 1), over.AllItemGridObJ.transform);
            grid.MyImage = grid.gameObject.AddComponent<Image>();
            grid.TypeText = Label("类型", grid.transform, "");
            grid.DescribeText = Label("描述", grid.transform, "");
            over.AllItemGrid[i] = grid;
        }
        over.TimeOver = Label("时间到", over.Content.transform, "时间到了").gameObject;

        // Switching the root on wakes every script now active in the hierarchy, in creation order.
        // Scripts under the still-inactive templates, contents and panels wait until those are
        // switched on. Start waits for the first Engine.Frame.
        scene.SetActive(true);
        return scene;
    }

    //落下的方式：横向漂移，越落越快，转动
    static MoveMode Fall(float drift, float spin) => new MoveMode
    {
        x = new AnimationCurve(new Keyframe(0, 0), new Keyframe(8, drift)),
        y = new AnimationCurve(new Keyframe(0, -0.03f), new Keyframe(8, -0.12f)),
        z = new AnimationCurve(new Keyframe(0, -spin), new Keyframe(1, spin)),
    };

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent; with a null
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// SetActive(false) wakes nothing, and Obj adds no script, so no Awake can run in between.
    /// </summary>
    static GameObject Inactive(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The component is added after the object is parented. If the parent chain were active, its
    /// scripts would wake at once; during Build the root is inactive, so they wait.
    /// </summary>
    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component => Obj(name, parent, x, y).AddComponent<T>();

    static Text Label(string name, Transform parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Icon(string name, Transform parent, Sprite sprite)
    {
        var icon = Add<Image>(name, parent);
        icon.sprite = sprite;
        return icon;
    }

    /// <summary>
    /// A 1 by 1 world-unit sprite, 100 by 100 pixels with the scene camera.
    /// </summary>
    static Sprite Blank(string name) => new Sprite(name, 1, 1);

    /// <summary>
    /// A clip carrying only a name; playing it prints that name.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
