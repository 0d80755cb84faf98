/*
 * Home window. BeginButton stores the chosen mode in GameControl and switches to InPlay. The
 * preview and help buttons pause the floating decorations, and CloseHelp resumes them. Opening or
 * closing the window also backs out of preview and hides help, and every button plays the key
 * sound.
 */
using UnityEngine;

/// <summary>
/// 主页UI控制+界面模式控制
/// </summary>
public class HomepageUI : WindowUI
{
    public GameObject HelpOBJ;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }


    /// <summary>
    /// 进入该界面
    /// </summary>
    public void BeginButton(int id)
    {
        // Casts the id directly, so button ids must match ModeType's underlying values.
        GameControl.Instance.MyModeType = (ModeType)id;

        RegulatorUI.Instance.MyType = WindowType.InPlay;
        SoundControl.Instance.PlaySource(Sound.按键);
    }

    public void PreviewButton()
    {
        SoundControl.Instance.PlaySource(Sound.按键);
        FloatControle.Instance.CanWork = false;
        PreviewUI.Instance.Open();
        HelpOBJ.SetActive(false);
    }

    public void CloseHelp()
    {
        SoundControl.Instance.PlaySource(Sound.按键);
        FloatControle.Instance.CanWork = true;
        HelpOBJ.SetActive(false);
    }

    public void OpenHelp()
    {
        FloatControle.Instance.CanWork = false;
        SoundControl.Instance.PlaySource(Sound.按键);
        HelpOBJ.SetActive(true);
    }

    public override void Open()
    {
        base.Open();
        PreviewUI.Instance.BackButton();
        HelpOBJ.SetActive(false);
    }

    public override void Close()
    {
        base.Close();
        PreviewUI.Instance.BackButton(); 
        HelpOBJ.SetActive(false);
    }
}
