/*
 * Runs the drag-and-drop mode. OpenMode shows its content, resets the mistake counter and timer,
 * and picks a random item. Each frame while CanWork is on, holding the left button pulls TargetObj
 * toward the cursor, and releasing it judges the drop against the bin that last reported itself
 * through SetData. A correct drop plays feedback, adds time and a point, and picks a new item. A
 * wrong one stores the item in GameOverUI's mistake list, flashes both bins, picks a new item and
 * calls BloodUI.MinusBlood. Either way the object snaps back to its local origin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class ItemControl : MonoBehaviour
{
    public static ItemControl Instance;

    public GameObject Content;

    public bool CanWork;

    public Text NameText;

    /// <summary>
    /// Type name of the bin under the dragged object, or empty when there is none; Rubbish sets it
    /// on trigger stay and clears it on exit.
    /// </summary>
    public string TargetRu;
    private Rubbish targetRubbish;//目标垃圾桶


    [Header("物品移动速度")]
    public float ItemSpeed;
    private Vector3 ItemPos;

    [Header("物品跟随")]
    public bool ItemFollow;
    private bool Up;//鼠标抬起

    [Header("目标物品")]
    public GameObject TargetObj; //当前移动对象
    private Sprite TargetSp;
    private ItemData TargetData;
    public Item TargetItem;

    public List<Sprite>ALLSprite=new List<Sprite>();//所有的物体

    public Transform AllItem; //预设物生成容器

    private int mistakeID;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// 部分功能打开
    /// </summary>
    /// <param name="b"></param>
    public void OpenMode(bool b)
    {
        Content.SetActive(b);
        if (b)
        {
            mistakeID = 0;
            TimeUI.Instance.RestData(0, 0);
            ChangeTheItem();
        }
        CanWork = b;
    }



    // Update is called once per frame
    void Update()
    {
        if (CanWork)
        {
            ItemFollow = Input.GetMouseButton(0);
            Up = Input.GetMouseButtonUp(0);
            MoveItem();
            MouseUp();
        }
    }

    public void SetData(string s, Rubbish rb)
    {
        TargetRu = s;
        targetRubbish = rb;

    }
    //移动目标
    public void MoveItem()
    {
        if (ItemFollow && !EventSystem.current.IsPointerOverGameObject())
        {
            ItemPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ItemPos.z = 0;
            // Lerp by ItemSpeed times deltaTime eases toward the cursor; once that factor reaches
            // 1 in a frame, Lerp clamps it and the object lands on the cursor.
            TargetObj.transform.position = Vector3.Lerp(TargetObj.transform.position, ItemPos, ItemSpeed * Time.deltaTime);
        }
    }
    /// <summary>
    /// PC机抬起的同时做一下处理
    /// </summary>
    void MouseUp()
    {
        if (Up)
        {
            if (TargetRu == TargetItem.MyData.类型)
            {
                SoundControl.Instance.PlaySource(Sound.放下);

                SoundControl.Instance.PlaySource(true);
                targetRubbish.OpenVerdict(true);

                TimeUI.Instance.AddTime();

                ScoreUI.Instance.AddScore(1);
                ChangeTheItem();

            }
            else if (TargetRu != "")
            {
                // Reached only over a bin of the wrong type; a release away from every bin skips
                // both branches.
                SoundControl.Instance.PlaySource(Sound.放下);

                GameOverUI.MistakeItemData[mistakeID].SetData(TargetItem.MySprite.sprite, TargetItem.MyData);
                mistakeID++;

                SoundControl.Instance.PlaySource(false);
                targetRubbish.OpenVerdict(false);
                GameControl.Instance.FindRubbish(TargetItem.MyData.类型).OpenVerdict(true);
                ChangeTheItem();
                BloodUI.Instance.MinusBlood();
            }
            RestData();
        }
    }

    public void ChangeTheItem()
    {
        TargetRu = "";

        TargetSp=GetSprite();
        TargetData = LoadData.Instance.FindData(TargetSp.name);

        TargetItem.ChangeTheItemData(TargetData, TargetSp);
        InPlayUI.Instance.SetMessage(TargetData.名字);
    }

    public Sprite GetSprite()
    {
        return ALLSprite  [Random.Range(0, ALLSprite.Count)];
    }

    /// <summary>
    /// 复位
    /// </summary>
    void RestData()
    {
        TargetObj.transform.localPosition=Vector3.zero;
    }


}
