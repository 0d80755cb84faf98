/*
 * Switches between the two game modes. Mode_01 enables ItemControl, disables RangeItemControl,
 * opens or closes the drag mode with b while always closing the search mode, and shows the skip
 * and blood UI. Mode_02 does the reverse and shows the mistake UI and the home button. GameControl
 * calls this with true on Begind and false on Over. Start disables both controllers so neither
 * updates until a mode is chosen.
 */
using UnityEngine;

public class SettingContent : MonoBehaviour
{
    public static SettingContent Instance;

    public ModeType MyModeType;
    public ItemControl IC;
    public RangeItemControl RIC;

    public GameObject mode2ToHomeButton;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        IC.enabled = false;
        RIC.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeModeType(ModeType mt, bool b)
    {
        //修改
        MyModeType = mt;

     switch (MyModeType)
        {
            case ModeType.Mode_01:
                IC.enabled = true;
                RIC.enabled = false;
               ItemControl.Instance.OpenMode(b);
                RangeItemControl.Instance.OpenMode(false);
                MistakeUI.Instance.Open(false);
                SkipUI.Instance.Open(true);
                BloodUI.Instance.Open(true);
                mode2ToHomeButton.SetActive(false);
                break;
            case ModeType.Mode_02:
                IC.enabled = false;
                RIC.enabled = true;
                ItemControl.Instance.OpenMode(false);
                RangeItemControl.Instance.OpenMode(b);
                MistakeUI.Instance.Open(true);
                SkipUI.Instance.Open(false);
                BloodUI.Instance.Open(false);
                mode2ToHomeButton.SetActive(true);
                break;
            default:
                break;
        }

        Debug.Log(mt + ":" + b);
    }
}
