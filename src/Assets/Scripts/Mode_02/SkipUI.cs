/*
 * Limits skips. Open shows the button and refills NowNum from MaxNum; each use changes the item
 * through ItemControl and hides one PlanImage icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipUI : MonoBehaviour
{
    public static SkipUI Instance;
    public GameObject ButtonOBJ;
    public Image[] PlanImage = new Image[3];
    public int MaxNum;
    public int NowNum;
    private void Awake()
    {
        Instance = this;
    }
    public void Open(bool b)
    {
        ButtonOBJ.SetActive(b);
        if (b)
        {
            RestData();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void UseSkipButton()
    {
        if (NowNum <= 0)
        {
            return;
        }
        SoundControl.Instance.PlaySource(Sound.按键);
        ItemControl.Instance.ChangeTheItem();
        NowNum -= 1;
        CloseImage(NowNum);
    }

    private void CloseImage(int id)
    {
        // Index 2 - id hides icons in array order: with MaxNum 3, the first skip leaves 2 and
        // hides icon 0, and the last skip hides icon 2.
        PlanImage[2 - id].enabled = false;
    }

    public void RestData()
    {
        NowNum = MaxNum;
        for (int i = 0; i < PlanImage.Length; i++)
        {
            PlanImage[i].enabled = true;
        }
    }
}
