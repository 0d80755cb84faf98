/*
 * Shows the end-of-game panel. Three Mistake slots live in a static array shared by every caller;
 * Start fills it with new objects. GameIsOver(true) either copies the slots into the three
 * ItemGrids and clears them, or shows the time-over panel when nothing is recorded. The button
 * handlers close the panel and move GameControl and RegulatorUI into the next state.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameOverUI : MonoBehaviour
{
    public static GameOverUI Instance;
    public ItemGrid[] AllItemGrid = new ItemGrid[3];
    public GameObject Content;
    public GameObject AllItemGridObJ;
    public GameObject TimeOver;

    /// <summary>
    /// Holds the last value passed to GameIsOver; Mode2ToHomeButton acts only while it is false.
    /// </summary>
    [Header("是打开的")]
    public bool IsOpeen;
    //记录错误信息
    [Header("存储错误信息")]
    public static Mistake[] MistakeItemData = new Mistake[3];

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            MistakeItemData[i] = new Mistake();
        }

    }

    public void GameIsOver(bool b)
    {
        IsOpeen = b;
        if (IsOpeen == true)
        {
            // Only the first slot is checked: a null 类型 there means no mistake was recorded, so
            // the time-over view is chosen.
            if (MistakeItemData[0].MyData.类型 == null)
            {
                TimeOver.SetActive(true);
                AllItemGridObJ.SetActive(false);
            }
            else
            {
                TimeOver.SetActive(false);
                AllItemGridObJ.SetActive(true);
                for (int i = 0; i < 3; i++)
                {
                    AllItemGrid[i].SetData(MistakeItemData[i].MySP, MistakeItemData[i].MyData.类型, MistakeItemData[i].MyData.描述);
                    // ClearData is called only after the slot's values have been handed to the
                    // grid.
                    MistakeItemData[i].ClearData();
                }
            }

            Content.SetActive(true);

        }
        else
        {
            Content.SetActive(false);
        }
    }
    //重新开始
    public void RestButton()
    {
        GameControl.Instance.MyType = GameType.Begind;
        GameIsOver(false);
        SoundControl.Instance.PlaySource(Sound.按键);


    }
    //主页按钮
    public void HomepageButton()
    {
        GameIsOver(false);
        GameControl.Instance.MyType = GameType.Await;
        RegulatorUI.Instance.MyType = WindowType.Homepage;
        SoundControl.Instance.PlaySource(Sound.按键);
    }
    //玩法二按钮
    public void Mode2ToHomeButton()
    {
        if (IsOpeen == false)
        {
            SoundControl.Instance.PlaySource(Sound.按键);

            for (int i = 0; i < 3; i++)
            {
                MistakeItemData[i].ClearData();
            }
            RangeItemControl.Instance.OpenMode(false);
            GameIsOver(false);
            GameControl.Instance.MyType = GameType.Await;
            RegulatorUI.Instance.MyType = WindowType.Homepage;

        }

    }


}
