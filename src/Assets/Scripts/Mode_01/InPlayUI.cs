using UnityEngine;
using UnityEngine.UI;

public class InPlayUI : WindowUI
{
    public static InPlayUI Instacne;
    public Text HintText;
    public override void Awake()
    {
        base.Awake();
        Instacne = this;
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
