/*
 * A WindowUI panel with a static Instance; SetMessage replaces the hint text shown on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InPlayUI : WindowUI
{
    public static InPlayUI Instance;
    public Text HintText;
    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public override void Start()
    {
        base.Start();
    }

    public void SetMessage(string s)
    {
        HintText.text = s;
    }


}
