/*
 * Tracks health as an integer shown in a Text. Open shows or hides the bar and refills health when
 * opening. MinusBlood removes MinusNum per call and, at zero, moves GameControl to Over.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodUI : MonoBehaviour
{
    //生命值
    public static BloodUI Instance;
    public GameObject Blood;
    public Text BloodText;
    [Header("当前血量")]
    public int NowBlood;
    [Header("最大血量")]
    public int MaxBlood;
    [Header("掉落数")]
    public int MinusNum;
    private void Awake()
    {
        Instance = this;
    }

    public void Open(bool b)
    {
        Blood.SetActive(b);
        if (b)
        {
            RestData();
        }

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void MinusBlood()
    {
        if (NowBlood <= 0)
        {
            return;
        }
        // The subtraction happens before Clamp reads its upper bound, so the result never drops
        // below 0: with 3 health and MinusNum 2, one call gives 1 and the next gives 0.
        NowBlood = Mathf.Clamp(NowBlood -= MinusNum, 0, NowBlood);
        BloodText.text = NowBlood.ToString();
        if (NowBlood <= 0)
        {
            if (GameControl.Instance.MyModeType == ModeType.Mode_01)
            {
                ItemControl.Instance.enabled = false;
                Invoke("Back",0.5f);
            }
            else
            {
                Back();
            }

        }
    }
    private void Back()
    {
        GameControl.Instance.MyType = GameType.Over;
    }
    private void RestData()
    {
        NowBlood = MaxBlood;
        BloodText.text = NowBlood.ToString();
    }
}
