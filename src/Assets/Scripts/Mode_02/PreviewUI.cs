/*
 * Pages through a list of preview sprites in a panel. Every write to NowID goes through SetID,
 * which wraps the index and shows that sprite. maxID is taken from the list count in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreviewUI : MonoBehaviour
{
    public static PreviewUI Instance;
    public GameObject Content;
    public List<Sprite> AllPreview = new List<Sprite>();
    public Image ShowImage;

    private int nowID;
    private int maxID;
    public int NowID { get => nowID; set => SetID(value); }


    /// <summary>
    /// Wraps around at both ends: with 4 sprites, NowID 3 plus 1 becomes 0, and 0 minus 1 becomes
    /// 3.
    /// </summary>
    private void SetID(int i)
    {
        nowID = i;
        if (nowID >= maxID)
        {
            nowID = 0;
        }
        else if (nowID < 0)
        {
            nowID = maxID - 1;
        }
        ShowImage.sprite = AllPreview[nowID];
    }
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        maxID = AllPreview.Count;

    }

    public void Open()
    {
        Content.SetActive(true);
    }
    /// <summary>
    /// 返回按键
    /// </summary>
    public void BackButton()
    {
        SoundControl.Instance.PlaySource(Sound.按键);
        FloatControle.Instance.CanWork = true;
        Content.SetActive(false);
    }

    public void ChangeButton(int id)
    {
        SoundControl.Instance.PlaySource(Sound.按键);
        NowID += id;
    }

    public void RestData()
    {
        // Going through the property also refreshes the displayed sprite.
        NowID = 0;
    }
}
