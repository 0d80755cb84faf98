/*
 * Runs a countdown shown as an Image fill. A repeating one-second Timer drives Update, which
 * lowers NowTime by one while CanWork is true. Every write to NowTime is clamped to 0..MaxTime and
 * updates the fill; on reaching 0 it sets GameType.Over and stops the timer. RestData restarts the
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeUI : MonoBehaviour
{
    public static TimeUI Instance;
    //时间计数器
    public Image ChangeImage;
    public bool CanWork;
    public int AddTimeNum;

    [Header("最大时间")]
    public int MaxTime;
    [Header("当前时间")]
    [SerializeField]
    private int nowTime;
    public int NowTime { get => nowTime; set => ChangeNowTime(value); }
    public Timer _timer = new Timer(1f, true);

    private void ChangeNowTime(int num)
    {
        nowTime = num;
        nowTime = Mathf.Clamp(nowTime, 0, MaxTime);
        // The fill is the share of time left: 45 of a MaxTime of 60 gives 0.75.
        ChangeImage.fillAmount = (float)nowTime / MaxTime;
        if (nowTime <= 0)
        {
            Debug.Log( "时间到了，输了");
            GameControl.Instance.MyType = GameType.Over;
            _timer.StartTimer = false;
        }
    }
    private void Awake()
    {
        Instance = this;
        _timer.StartTimer = false;
    }
    // Start is called before the first frame update
    void Start()
    {

        NowTime = MaxTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (CanWork && _timer.TimeIsOver())
        {
            NowTime -= 1;
            _timer.RestoreTimer();
        }

    }

    public void AddTime()
    {
        NowTime += AddTimeNum;
    }
    public void MinusTime()
    {
        NowTime -= AddTimeNum;
    }

    public void RestData(int addtime = 0, int maxtime = 0)
    {
        // A non-zero addtime replaces both AddTimeNum and MaxTime; with the default arguments, the
        // current values stay.
        if (addtime != 0)
        {
            AddTimeNum = addtime;
            MaxTime = maxtime;
        }
        NowTime = MaxTime;
        _timer.RestoreTimer();
        _timer.StartTimer = true;
        CanWork = true;
    }
}
