/*
 * Drives the game end to end through text commands. Each test starts a fresh game in the
 * constructor and feeds press, move, wait, release and click lines to Program.Run. It then checks
 * the singletons' UI state, the score, blood and time, the objects left in the scene, and the
 * console lines, where sounds show as ♪ lines and vibration as ((震动)). Helpers turn scene objects
 * into screen coordinates, so a drag or tap lands where the game draws a bin or an item. A fixed
 * random seed makes the rounds repeat from run to run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//脚本保存静态的 Instance：测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 每个测试都是第一次启动：存档在新的临时目录，场景和帧由 Program 运行，和输入命令一样
/// </summary>
public class GameTests
{
    /// <summary>
    /// Captures everything the game prints; tests search it for ♪ sound lines and messages, and
    /// clear it to check that a later step stays silent.
    /// </summary>
    readonly StringWriter said = new StringWriter();

    public GameTests()
    {
        // Each test gets its own empty data directory, so saved choices such as the volume never
        // carry over from an earlier test.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        // Output is redirected and the seed set before Program.Start, so start-up lines like the
        // background music are captured and random choices repeat.
        Console.SetOut(said);
        UnityEngine.Random.InitState(1);
        Program.Start();
    }

    /// <summary>
    /// Commands run in order, so several in one call act like consecutive inputs.
    /// </summary>
    static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);
    /// <summary>
    /// Gives the first object of the type that is found, or null when there is none.
    /// </summary>
    static T Find<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();
    static int Count<T>() => Object.FindObjectsOfType(typeof(T)).Length;
    /// <summary>
    /// Converts a world position to screen pixels as the "x y" text that press and move commands
    /// take.
    /// </summary>
    static string At(Transform t)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(t.position);
        return $"{p.x} {p.y}";
    }
    static string Hint => InPlayUI.Instance.HintText.text;
    static string Score => ScoreUI.Instance.ScoreText.text;
    static bool Home => Find<HomepageUI>().target_panel.activeSelf;

    //玩法一：把物品拖到某个桶上松开
    static string ItemType => ItemControl.Instance.TargetItem.MyData.类型;
    /// <summary>
    /// Takes the next RubbishType after the item's own, wrapping with % 4 so that index 3 gives 0,
    /// which picks a bin other than the right one.
    /// </summary>
    static string OtherType => ((RubbishType)(((int)Enum.Parse<RubbishType>(ItemType) + 1) % 4)).ToString();
    static Rubbish Bin(string type) => GameControl.Instance.FindRubbish(type);
    /// <summary>
    /// Presses at 540 1160, the pick-up point every mode 1 drag uses, moves onto the bin, holds a
    /// second there and lets go.
    /// </summary>
    static void Drop(string type) => Run("press 540 1160", "move " + At(Bin(type).transform), "wait 1", "release");

    //玩法二：点一下射线最先碰到的、是（或不是）目标类型的物品
    static Item Tap(bool ofTheType)
    {
        var ric = RangeItemControl.Instance;
        foreach (Item item in Object.FindObjectsOfType(typeof(Item)))
            if ((item.MyData.类型 == ric.FindRT.ToString()) == ofTheType
                && Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(item.transform.position)), out RaycastHit hit, 15, ric.DetectionLayer)
                && hit.collider.transform.parent == item.transform)
            {
                // Press and release with no wait between, so this is a tap rather than the long
                // press that drags the grid.
                Run("press " + At(item.transform), "release");
                // The tap may already have removed the item; Unity's == null is then true, as the
                // tap tests check.
                return item;
            }
        return null;
    }

    /// <summary>
    /// Besides the home state, one wait shows a sprite falling. After nine seconds that first
    /// sprite is destroyed while eight others exist.
    /// </summary>
    [Fact]
    public void StartShowsHomeWithMusicAndFallingSprites()
    {
        Assert.True(Home);
        Assert.False(InPlayUI.Instance.target_panel.activeSelf);
        Assert.Equal(GameType.Await, GameControl.Instance.MyType);
        Assert.Contains("♪ 背景音乐", said.ToString());
        Run("wait 1");
        var first = Find<Float>();
        float y = first.transform.position.y;
        Run("wait 1");
        Assert.True(first.transform.position.y < y);
        Run("wait 7");
        // Unity's == on a destroyed object gives true, so this checks the sprite is gone, not that
        // the variable was cleared.
        Assert.True(first == null);
        Assert.Equal(8, Count<Float>());
    }

    /// <summary>
    /// A name missing from the data gives null and prints 没有找到 with the name.
    /// </summary>
    [Fact]
    public void LoadDataFindsItemsOfTheFile()
    {
        Assert.Equal("有害垃圾", LoadData.Instance.FindData("废电池").类型);
        Assert.Null(LoadData.Instance.FindData("石头"));
        Assert.Contains("没有找到:石头", said.ToString());
    }

    /// <summary>
    /// The second Program.Start reuses the same data directory, so the saved sound-off choice must
    /// keep it silent. Turning sound back on then plays music and stores 1 under "volume".
    /// </summary>
    [Fact]
    public void SoundChoiceHoldsAtTheNextStart()
    {
        Assert.Equal("开", VolumeController.Instance.voImage.sprite.name);
        Run("click VolumeController.changeVolume");
        Assert.Equal("关", VolumeController.Instance.voImage.sprite.name);
        Assert.False(BgmController.Instance.bgmAS.isPlaying);
        // Cleared so that only output after the restart is checked.
        said.GetStringBuilder().Clear();
        Program.Start();
        Run("click HomepageUI.OpenHelp");
        Assert.False(VolumeController.Instance.blVolume);
        Assert.DoesNotContain("♪", said.ToString());
        Run("click VolumeController.changeVolume");
        Assert.Equal("开", VolumeController.Instance.voImage.sprite.name);
        Assert.Contains("♪ 背景音乐", said.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("volume"));
    }

    /// <summary>
    /// Opening help removes the falling sprites. After closing it, 1.1 seconds bring exactly one
    /// back.
    /// </summary>
    [Fact]
    public void HelpStopsTheFallingSprites()
    {
        Run("wait 1.1", "click HomepageUI.OpenHelp", "wait 2");
        Assert.True(Find<HomepageUI>().HelpOBJ.activeSelf);
        Assert.Equal(0, Count<Float>());
        Run("click HomepageUI.CloseHelp", "wait 1.1");
        Assert.False(Find<HomepageUI>().HelpOBJ.activeSelf);
        Assert.Equal(1, Count<Float>());
    }

    /// <summary>
    /// Stepping back from page 0 lands on AllPreview[3], and stepping forward from there returns to
    /// page 0.
    /// </summary>
    [Fact]
    public void GuidePagesWrapAtBothEnds()
    {
        var preview = PreviewUI.Instance;
        Run("wait 1.1", "click HomepageUI.PreviewButton");
        Assert.True(preview.Content.activeSelf);
        Assert.Equal(0, Count<Float>());
        Run("click PreviewUI.ChangeButton -1");
        Assert.Same(preview.AllPreview[3], preview.ShowImage.sprite);
        Run("click PreviewUI.ChangeButton 1");
        Assert.Same(preview.AllPreview[0], preview.ShowImage.sprite);
        Run("click PreviewUI.BackButton");
        Assert.False(preview.Content.activeSelf);
    }

    /// <summary>
    /// A mode 1 round starts with score 0, blood 3, a full time bar and 3 skips.
    /// </summary>
    [Fact]
    public void Mode1RightDropScores()
    {
        Run("click HomepageUI.BeginButton 0");
        Assert.Equal(ItemControl.Instance.TargetItem.MyData.名字, Hint);
        Assert.Equal(("0", "3", 1f, 3), (Score, BloodUI.Instance.BloodText.text, TimeUI.Instance.ChangeImage.fillAmount, SkipUI.Instance.NowNum));
        Assert.False(MistakeUI.Instance.ContentOBJ.activeSelf);
        Rubbish bin = Bin(ItemType);
        Run("wait 5", "press 540 1160", "move " + At(bin.transform), "wait 1");
        // The time is read just before release, so the comparison isolates the +3 that the right
        // drop adds.
        int time = TimeUI.Instance.NowTime;
        Run("release");
        Assert.Equal("1", Score);
        Assert.Equal(time + 3, TimeUI.Instance.NowTime);
        Assert.Contains("♪ 放下", said.ToString());
        Assert.Contains("♪ 对", said.ToString());
        Assert.True(bin.VerdictSprite.enabled);
        Assert.Same(bin.TrueSprite, bin.VerdictSprite.sprite);
        // The verdict mark hides again within 0.3 seconds.
        Run("wait 0.3");
        Assert.False(bin.VerdictSprite.enabled);
    }

    /// <summary>
    /// A wrong drop marks the chosen bin false and the right bin true, and takes blood from 3 to 2.
    /// It records the mistake with its real type.
    /// </summary>
    [Fact]
    public void Mode1WrongDropCostsBloodAndShowsTheRightBin()
    {
        Run("click HomepageUI.BeginButton 0");
        string type = ItemType, other = OtherType;
        Drop(other);
        Assert.Same(Bin(other).FalseSprite, Bin(other).VerdictSprite.sprite);
        Assert.Same(Bin(type).TrueSprite, Bin(type).VerdictSprite.sprite);
        Assert.Equal(("0", "2"), (Score, BloodUI.Instance.BloodText.text));
        Assert.Equal(type, GameOverUI.MistakeItemData[0].MyData.类型);
        Assert.Contains("♪ 错", said.ToString());
        Assert.Contains("((震动))", said.ToString());
    }

    /// <summary>
    /// Releasing at 540 1500, away from every bin, keeps hint, score and blood, and returns the
    /// item to local position 0.
    /// </summary>
    [Fact]
    public void Mode1DropAwayFromTheBinsJudgesNothing()
    {
        Run("click HomepageUI.BeginButton 0");
        string hint = Hint;
        Run("press 540 1160", "move 540 1500", "wait 1", "release");
        Assert.Equal((hint, "0", "3"), (Hint, Score, BloodUI.Instance.BloodText.text));
        Assert.Equal(0, ItemControl.Instance.TargetObj.transform.localPosition.magnitude);
    }

    /// <summary>
    /// Three wrong drops use up all 3 blood. The game-over panel appears only after a further 0.6
    /// seconds.
    /// </summary>
    [Fact]
    public void Mode1NoBloodLeftEndsTheGameWithTheMistakes()
    {
        Run("click HomepageUI.BeginButton 0");
        var types = new string[3];
        for (int i = 0; i < 3; i++)
        {
            types[i] = ItemType;
            Drop(OtherType);
        }
        Assert.False(GameOverUI.Instance.Content.activeSelf);
        Run("wait 0.6");
        Assert.True(GameOverUI.Instance.AllItemGridObJ.activeInHierarchy);
        // The grid lists the mistaken items in the order they were dropped. Each description comes
        // from LoadData by the sprite name.
        Assert.Equal(types, GameOverUI.Instance.AllItemGrid.Select(g => g.TypeText.text));
        Assert.Equal(LoadData.Instance.FindData(GameOverUI.Instance.AllItemGrid[0].MyImage.sprite.name).描述, GameOverUI.Instance.AllItemGrid[0].DescribeText.text);
    }

    [Fact]
    public void SkipsRunOut()
    {
        Run("click HomepageUI.BeginButton 0");
        string hint = Hint;
        // Each skip changes the item and uses one of the three pips. A fourth skip changes nothing
        // and plays no sound.
        Run("click SkipUI.UseSkipButton");
        Assert.NotEqual(hint, Hint);
        Run("click SkipUI.UseSkipButton", "click SkipUI.UseSkipButton");
        Assert.All(SkipUI.Instance.PlanImage, pip => Assert.False(pip.enabled));
        hint = Hint;
        said.GetStringBuilder().Clear();
        Run("click SkipUI.UseSkipButton");
        Assert.Equal(hint, Hint);
        Assert.DoesNotContain("♪", said.ToString());
    }

    [Fact]
    public void TimeRunningOutEndsTheGame()
    {
        // A mode 1 round lasts 60 seconds: after 10 the bar is 50/60, to three decimals. At 60 the
        // time-over panel shows without the mistake grid.
        Run("click HomepageUI.BeginButton 0", "wait 10");
        Assert.Equal(50 / 60f, TimeUI.Instance.ChangeImage.fillAmount, 3);
        Run("wait 50");
        Assert.True(GameOverUI.Instance.TimeOver.activeInHierarchy);
        Assert.False(GameOverUI.Instance.AllItemGridObJ.activeSelf);
    }

    [Fact]
    public void Mode2RightTapCountsDown()
    {
        // The hint shows the target type and the count still to find.
        Run("click HomepageUI.BeginButton 1", "wait 12");
        var ric = RangeItemControl.Instance;
        Assert.Equal($"{ric.FindRT}:{ric.OverNum}", Hint);
        Assert.InRange(Count<Item>(), 1, 47); //6×8，被更大的盖住的没了
        Assert.True(SettingContent.Instance.mode2ToHomeButton.activeSelf);
        Assert.All(MistakeUI.Instance.AllImage, icon => Assert.False(icon.activeSelf));
        int count = ric.OverNum, time = TimeUI.Instance.NowTime;
        Item item = Tap(true);
        Assert.True(item == null);
        // A right tap removes the item, lowers the count by one, scores 1 and adds AddTimeNum
        // seconds.
        Assert.Equal((count - 1, "1", time + TimeUI.Instance.AddTimeNum), (ric.OverNum, Score, TimeUI.Instance.NowTime));
        Assert.Contains("♪ 对", said.ToString());
    }

    [Fact]
    public void Mode2WrongTapShowsAMistake()
    {
        Run("click HomepageUI.BeginButton 1", "wait 0.5");
        int count = RangeItemControl.Instance.OverNum, time = TimeUI.Instance.NowTime;
        Item item = Tap(false);
        // A wrong tap also removes the item. It keeps the count, shows the first mistake icon and
        // takes AddTimeNum seconds away.
        Assert.True(item == null);
        Assert.True(MistakeUI.Instance.AllImage[0].activeSelf);
        Assert.Equal((count, "0", time - TimeUI.Instance.AddTimeNum), (RangeItemControl.Instance.OverNum, Score, TimeUI.Instance.NowTime));
        Assert.Contains("♪ 错", said.ToString());
    }

    [Fact]
    public void Mode2RoundEndsWhenAllAreFound()
    {
        UnityEngine.Random.InitState(14); //这一局有目标物品被更大的盖住
        Run("click HomepageUI.BeginButton 1", "wait 0.5");
        int count = RangeItemControl.Instance.OverNum;
        // Tapping as many right items as the round asked for ends it. Then 过关 is printed, the
        // score equals that count, and a new round sets its own hint and grid.
        for (int i = 0; i < count; i++)
            Tap(true);
        Assert.Contains("过关", said.ToString());
        Assert.Equal(count.ToString(), Score);
        Assert.Equal($"{RangeItemControl.Instance.FindRT}:{RangeItemControl.Instance.OverNum}", Hint);
        Assert.InRange(Count<Item>(), 1, 48);
    }

    [Fact]
    public void Mode2TargetIsATypeInTheGrid()
    {
        var ric = RangeItemControl.Instance;
        // Set before the round begins, so the grid is built with one cell.
        ric.WidthGrid = ric.HighGrid = 1; //只有一个物品：每局的目标都是它的类型
        Run("click HomepageUI.BeginButton 1");
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal($"{Find<Item>().MyData.类型}:1", Hint);
            Tap(true);
        }
    }

    /// <summary>
    /// One mistake, a cleared round, then two more mistakes: the third ends the game after 1.1
    /// seconds. The grid lists all three types in order, so mistakes carry across rounds.
    /// </summary>
    [Fact]
    public void Mode2ThirdMistakeEndsTheGame()
    {
        Run("click HomepageUI.BeginButton 1", "wait 0.5");
        var types = new string[3];
        types[0] = Tap(false).MyData.类型;
        for (int n = RangeItemControl.Instance.OverNum; n > 0; n--)
            Tap(true); //过关后错误还记着
        // Gives the next round the same half second the other tests wait after starting one.
        Run("wait 0.5");
        for (int i = 1; i < 3; i++)
            types[i] = Tap(false).MyData.类型;
        Assert.False(GameOverUI.Instance.Content.activeSelf);
        Run("wait 1.1");
        Assert.True(GameOverUI.Instance.AllItemGridObJ.activeInHierarchy);
        Assert.Equal(types, GameOverUI.Instance.AllItemGrid.Select(g => g.TypeText.text));
    }

    [Fact]
    public void Mode2LongPressDragsTheGrid()
    {
        Run("click HomepageUI.BeginButton 1", "wait 0.5");
        int count = Count<Item>();
        Transform grid = RangeItemControl.Instance.AllItem;
        // Holding 0.3 seconds before moving makes this a drag. A 100 pixel move leaves the grid
        // right of 0.5, and it keeps drifting after release without removing any item.
        Run("press 540 960", "wait 0.3", "move 640 1060", "wait 0.5", "release");
        float x = grid.position.x;
        Assert.True(x > 0.5f);
        Run("wait 0.5");
        Assert.True(grid.position.x > x);
        Assert.Equal(count, Count<Item>());
        // A 900 pixel drag pushes the grid out of range; after settling, it is back within -4 to
        // 4.
        Run("press 140 960", "wait 0.3", "move 1040 960", "wait 1", "release", "wait 1");
        Assert.InRange(grid.position.x, -4, 4); //拖出范围后回到范围里
    }

    [Fact]
    public void GameOverRestartsOrGoesHome()
    {
        // After a time-out, restarting resets score, blood and time bar and lets items work again.
        Run("click HomepageUI.BeginButton 0", "wait 60");
        Run("click GameOverUI.RestButton");
        Assert.False(GameOverUI.Instance.Content.activeSelf);
        Assert.Equal(("0", "3", 1f), (Score, BloodUI.Instance.BloodText.text, TimeUI.Instance.ChangeImage.fillAmount));
        Assert.True(ItemControl.Instance.CanWork);
        // A second time-out, then home, shows the homepage without the play panel and, a second
        // later, one falling sprite.
        Run("wait 60", "click GameOverUI.HomepageButton", "wait 1");
        Assert.True(Home);
        Assert.False(InPlayUI.Instance.target_panel.activeSelf);
        Assert.Equal(1, Count<Float>());
    }

    [Fact]
    public void Mode2ToHomeForgetsTheMistakes()
    {
        // After a wrong tap, going home hides the mode 2 content and clears the recorded mistake
        // type to null.
        Run("click HomepageUI.BeginButton 1", "wait 0.5");
        Tap(false);
        Run("click GameOverUI.Mode2ToHomeButton", "wait 1");
        Assert.True(Home);
        Assert.False(RangeItemControl.Instance.Content.activeSelf);
        Assert.Null(GameOverUI.MistakeItemData[0].MyData.类型);
        Assert.Equal(1, Count<Float>());
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed before the assert, so this static event holds nothing into later
        // tests.
        Application.quitting += onQuit;
        Run("click RegulatorUI.Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
