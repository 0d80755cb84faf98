/*
 * Holds the current GameType and runs that state's side effects whenever a different value is
 * assigned through MyType. Await restarts the floating decorations. Begind stops them, opens the
 * mode chosen in MyModeType through SettingContent, and resets the score and every bin. Over turns
 * TimeUI off, closes the mode and shows the game-over UI. The other states only log. FindRubbish
 * maps a type name back to the bin whose MyRubbish prints as that name.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    public Rubbish[] AllRubbish=new Rubbish[4];

    [SerializeField]
    GameType myType;
    public ModeType MyModeType;
    public GameType MyType
    {
        get { return myType; }
        set { SetMyType(value); }
    }

    void SetMyType(GameType gt)
    {
        // Assigning the value already held is ignored, so transition effects run only on a real
        // change.
        if (myType != gt)
        {
            myType = gt;
            ChangeGameType();
        }
    }
    private void Awake()
    {
       
        Instance=this; 
    }

    // Start is called before the first frame update
    void Start()
    {
        MyType = GameType.Await;

    }

    private void ChangeGameType()
    {
        switch (myType)
        {
            case GameType.Await:
                Debug.Log("等待");
                FloatControle.Instance.CanWork = true;

                break;
            case GameType.Begind:
                Debug.Log("开始游戏");

                FloatControle.Instance.CanWork = false;

                SettingContent.Instance.ChangeModeType(MyModeType, true);

                ScoreUI.Instance.RestData();
                //所有垃圾桶清除掉判断物
                for (int i = 0; i < AllRubbish.Length; i++)
                {
                    AllRubbish[i].RestData();
                }
                break;
            case GameType.GoOn:
                Debug.Log("继续游戏");

                break;
            case GameType.Playing:
                Debug.Log("游戏中");

                break;
            case GameType.pause:
                Debug.Log("暂停");
                
                break;
            case GameType.Over:
                Debug.Log("游戏结束");
                TimeUI.Instance.CanWork = false;
                SettingContent.Instance.ChangeModeType(MyModeType, false);

                GameOverUI.Instance.GameIsOver(true);
                break;
            default:
                break;
        }
    }

    //寻找目标垃圾桶
    public Rubbish FindRubbish(string s)
    {
        for (int i = 0; i < AllRubbish.Length; i++)
        {
            if (AllRubbish[i].MyRubbish.ToString() == s)
            {
                return AllRubbish[i];
            }
        }
        // Returns null when no bin's MyRubbish name equals s.
        return null;
    }
}
