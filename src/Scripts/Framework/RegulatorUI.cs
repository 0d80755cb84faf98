using System;
using UnityEngine;
using UnityEngine.EventSystems;
public enum WindowType
{
    Homepage,InPlay
}

public class RegulatorUI : MonoBehaviour
{
    public static RegulatorUI Instance;
    public event Action<WindowType> window_change;
    [SerializeField]
    private WindowType mytype;
    public WindowType MyType { get => mytype; set => ChangeMyType(value); }


    private void Awake()
    {
        // The first instance is kept; a later duplicate destroys its whole GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            if (Instance != this)
                Destroy(this.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ChangeMyType(WindowType t)
    {
        mytype = t;
        // The event is invoked directly, so at least one window must be subscribed before MyType
        // is set. Listeners hear first, then the game state follows.
        window_change(mytype);
        switch (mytype)
        {
            // Homepage puts the game in Await, InPlay in Begind.
            case WindowType.Homepage:
                GameControl.Instance.MyType = GameType.Await;
                break;
            case WindowType.InPlay:
                GameControl.Instance.MyType = GameType.Begind;
                break;
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void SettingToInterface()
    {

    }
    // 判断射线是否碰到 UGUI UI组件。从而判断是否有 UGUI 的UI 组件在前
    // 目的是防止场景中带有碰撞器的 GameObject 和 UGUI 的 UI 组件冲突的问题
    // 情况一：用户点击到UGUI 的 UI组件上，射线会无视场景中物体，只检测UGUI 组件，当检测到一个及以上UGUI的组件时，则返回true
    // 一般用于 UGUI 的组件添加 click 点击事件 例如按钮
    //情况二：用户没有点击到UGUI 的 UI组件上，然后射线会检测在射线路径上的第一个物体，一般是带有碰撞器的GameObject，检测到，则返回false
    //一般用于带有碰撞器的组件，在OnMouseDown函数中判断
    //特别注意 : EventSystem 和 Canvas 要区分开来
    //只有带有射线和输入监听的组件不能被射线检测到。
    public void IsOverUi_Android() //安卓平台上的全部 （输入检测 + 射线检测）
    {
        // Only logs whether a press began over a UGUI element; nothing is returned.
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("点击到UGUI的UI界面，会返回true");
            }
            else
            {
                Debug.Log("如果没点击到UGUI上的任何东西，就会返回false");
            }
        }


    }
}
