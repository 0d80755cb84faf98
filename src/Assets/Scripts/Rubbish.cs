/*
 * A bin that reports its type name to ItemControl while a 2D collider stays in its trigger and
 * clears that report on exit; CanChaneg limits this to one report per entry. OpenVerdict shows the
 * true or false sprite and starts a 0.2 s timer, after which Update hides the sprite. RestData
 * stops the timer, hides the mark and re-arms the trigger.
 */
using UnityEngine;
/// <summary>
/// 每个垃圾桶都是独一无二的
/// </summary>
public class Rubbish : MonoBehaviour
{
    public SpriteRenderer MySprite;
    public RubbishType MyRubbish;
    public SpriteRenderer VerdictSprite;
    public Sprite TrueSprite;
    public Sprite FalseSprite;
    /// <summary>
    /// 是否可以更改目标垃圾桶
    /// </summary>
    public bool CanChaneg;
    Timer closeTime=new Timer(0.2f,true);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (closeTime.TimeIsOver())
        {
            closeTime.RestoreTimer();
            // Stopping the timer after refilling it means each OpenVerdict shows the mark for a
            // single 0.2 s span.
            closeTime.StartTimer = false;
            CloseVerdict();
        }
    }

    private void OnTriggerStay2D(Collider2D it)
    {
        if (CanChaneg)
        {
            CanChaneg = false;



            ItemControl.Instance.SetData(MyRubbish.ToString(), this);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!CanChaneg)
        {
            CanChaneg = true;

            ItemControl.Instance.SetData("",null);
        }
    }
    /// <summary>
    ///  正确错误怎么判断，判断该垃圾桶图片样式
    /// </summary>
    /// <param name="b"></param>
    public void OpenVerdict(bool b)
    {
        VerdictSprite.enabled = true;

        VerdictSprite.sprite = b ? TrueSprite : FalseSprite;
        closeTime.StartTimer = true;
    }
    public void CloseVerdict()
    {
        VerdictSprite.enabled = false;
    }


    //复位
    public void RestData()
    {
        closeTime.StartTimer = false;
        CloseVerdict();
        CanChaneg = true;
    }
}
