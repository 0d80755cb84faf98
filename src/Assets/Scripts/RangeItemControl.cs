/*
 * Runs the search mode. RestData fills a WidthGrid by HighGrid grid between the two ScopePs
 * corners with random items, picks a target type present on the grid, and sets how many must be
 * found. Holding the mouse drags the whole AllItem container. A release within 0.15 s is a tap
 * that raycasts for an item, while a longer hold lets the drag coast to a stop. Tapping an item of
 * FindRT scores and lowers OverNum; tapping another costs time. Either way the item is removed,
 * and reaching zero rebuilds the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class RangeItemControl : MonoBehaviour
{
    public static RangeItemControl Instance;

    /// <summary>
    /// Sampled at OverNum / 100 in RestData, so a target count of 7 reads the curve at 0.07 for the
    /// time limit.
    /// </summary>
    public AnimationCurve MaxTime;//最长时间
    float getTime;

    public const string PlayerTag = "Player";
    public const string Separator = ":";

    public GameObject Content;

    public bool CanWork;

    [Header("查找垃圾")]
    public RubbishType FindRT;

    public int OverNum; //剩余目标数量

    //初始化Item物体

    public Transform[] ScopePs = new Transform[2];
    public GameObject ItemPre;
    public Transform AllItem; //预设物生成容器
    public int WidthGrid; //横向密度
    public int HighGrid; //纵向密度
    public Vector2 interval;
    Vector2 halfInterval;

    Vector2 BeginPos;

    Vector3 DownLeft;//本区域左下起点
    Vector3 UpRight;//本区域右上终点

    /// <summary>
    /// 记录所有生成Item.type指定的数据结构
    /// </summary>
    Dictionary<string, List<Item>> AllCloneItem = new Dictionary<string, List<Item>>();

    Vector3 clonePos;
    float rX;
    float rY;
    Item cloneItem;
    PolygonCollider2D clonePC;

    Sprite TargetSp;
    ItemData TargetData;


    bool mouseDown;
    bool mouseUp;
    /// <summary>
    /// Hold threshold: a release before this 0.15 s countdown runs out counts as a tap, after it as
    /// a drag.
    /// </summary>
    Timer downTimer = new Timer(0.15f, true);

    Vector3 recordPos;
    Vector3 nowPos;
    public float RunSpeed;
    float runSpeed;
    bool changeSpeed;
    bool lookRecord;
    [Header("场景射线检测")]
    public LayerMask DetectionLayer;
    Item detectionItem;
    int mistakeID;

    Ray ray;
    RaycastHit raycastHit;
    bool outTime;
    bool outPos;
    private void Awake()
    {
        Instance = this;
        GetInterval();
    }

    private void Start()
    {
        ray.origin = Camera.main.transform.position;
    }


    public void OpenMode(bool b)
    {
        CanWork=b;
        Content.SetActive(b);

        if (b)
        {//创建物体
            mistakeID = 0;
            RestData();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (CanWork)
        {
            mouseDown = Input.GetMouseButton(0);
            mouseUp=Input.GetMouseButtonUp(0);
           
            MoveAllItem();
        }
    }


    //物理方式移动全体物体
    void MoveAllItem()
    {
        if (mouseDown)
        {
            outPos = false;
            if (downTimer.TimeIsOver())
            {
                outTime = true;
            }

            //点击

            if (!lookRecord)
            {
                changeSpeed = false;
                lookRecord = true;
                // On the first held frame, stores the offset from the cursor's world point to the
                // container, so the container follows the cursor without jumping onto it.
                recordPos = AllItem.position - Camera.main.ScreenToWorldPoint(Input.mousePosition); 
                recordPos.z = 0;
                runSpeed = RunSpeed;            
            }

            //跟随
            nowPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) + recordPos;
            nowPos.z = 0;

            WhereIsMove();
        }
        if (mouseUp)
        {
            if (outTime==false)
            {
                DetectionItem();
            }
            else
            {
                // A long hold ends in a coast: changeSpeed keeps calling WhereIsMove toward the
                // last nowPos while runSpeed decays.
                changeSpeed = true;
            }

            downTimer.RestoreTimer();//松开后计算时间复位
            outTime = false;
            //抬起
            lookRecord= false;

        }
        if (changeSpeed)
        {
            // Decays 0.05 per frame, not per second; from RunSpeed 2 it takes 38 frames to drop to
            // 0.1 and stop.
            runSpeed-=0.05f;

            if (runSpeed<= 0.1f)
            {
                changeSpeed = false;
                runSpeed = 0;
            }

            WhereIsMove();
        }
    }

    //如何移动
    void WhereIsMove()
    {
        // Outside the ScopePs rectangle the container is lerped toward the negation of its
        // position, which shrinks it toward the world origin. Once back inside, speed becomes 0
        // and outPos blocks following until the next press clears it.
        if (OutTheMatrix(AllItem.position))
        {
            //脱离矩阵
            //让矩阵回来
            AllItem.position = Vector3.Lerp(AllItem.position, Vector3.zero - AllItem.position, runSpeed / 5 * Time.deltaTime);

            if (!OutTheMatrix(AllItem.position))
            {
                runSpeed = 0;
                outPos = true;
            }
        }
        else
        {
            //没有脱离矩阵
            if (!outPos)
            {
                AllItem.position = Vector3.Lerp(AllItem.position, nowPos, runSpeed * Time.deltaTime);

            }
        }
    }

    //检测物体
    void DetectionItem()
    {

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The ray reaches 15 units and hits only DetectionLayer colliders; the Item is read from
        // the hit collider's parent, so the collider must sit on a child of the item.
        if (Physics.Raycast(ray, out raycastHit, 15, DetectionLayer))
        {
            detectionItem = raycastHit.collider.transform.parent.GetComponent<Item>();

            if (FindRT.ToString() == detectionItem.MyData.类型)
            {
                SoundControl.Instance.PlaySource(true);
                ChangeNum(-1);

                TimeUI.Instance.AddTime();

                ScoreUI.Instance.AddScore(1);
            }
            else
            {
                SoundControl.Instance.PlaySource(false);

                GameOverUI.MistakeItemData[mistakeID].SetData(detectionItem.MySprite.sprite, detectionItem.MyData);

                MistakeUI.Instance.ShowMistake();
                mistakeID++;

                TimeUI.Instance.MinusTime();
            }

            RemoveTheData(detectionItem);
            detectionItem = null;
        }
    }

    //改变待检测垃圾类型
    public void Change()
    {
        FindRT = (RubbishType)Random.Range(0, 4);
    }

    /// <summary>
    /// Cell size is the scope rectangle's width and height divided by the grid counts; with corners
    /// (-3,-4) and (3,4) and a 6 by 8 grid, each cell is 1 by 1 and halfInterval is 0.5 by 0.5.
    /// </summary>
    void GetInterval()
    {

        //两个矩阵检测范围
        interval.Set(
            (-ScopePs[0].position.x + ScopePs[1].position.x) / WidthGrid,
            (-ScopePs[0].position.y + ScopePs[1].position.y) / HighGrid);

   
        BeginPos=ScopePs[0].position; 

        //边距根据中央区域适应
        halfInterval.Set(interval.x/2, interval.y/2);
       
    }

    void CloneOBJ()
    {
        for (int i = 0; i < WidthGrid; i++)
        {
            for (int k = 0; k < HighGrid; k++)
            {
                //目标位置,预设物
                //左下
                DownLeft.Set(BeginPos.x + i * interval.x,
                    BeginPos.y + k * interval.y, 0);

                //右上
                UpRight.Set(BeginPos.x + (i + 1) * interval.x,
                    BeginPos.y + (k + 1) * interval.y, 0);

                //位置在格子中央，并且中央偏移
                rX = DownLeft.x + halfInterval.x + Random.Range(-halfInterval.x, halfInterval.x)*0.5f;
                // The half-cell range is scaled by 0.5, so each item lands within a quarter cell
                // of its cell centre; for a 1-unit cell that is within 0.25.
                rY=  DownLeft.y+ halfInterval.y + Random.Range(-halfInterval.y, halfInterval.y) * 0.5f;
                clonePos.Set(rX, rY, 0);
                //预设生成
                cloneItem = Instantiate(ItemPre, clonePos, ItemPre.transform.rotation, AllItem).GetComponent<Item>();

                //其他数据
                TargetSp = ItemControl.Instance.GetSprite();
                TargetData = LoadData.Instance.FindData(TargetSp.name);
                cloneItem.ChangeTheItemData(TargetData, TargetSp, true);
                cloneItem.name = TargetSp.name;
                //垃圾桶容器添加
                AddData(cloneItem);
            }
        }



    }

    //改变目标垃圾数量
    void ChangeNum(int num)
    {
        OverNum += num;
        // At zero or below the round is done; RestData builds a new grid and target before the UI
        // shows the new count.
        if (OverNum <= 0)
        {
            //过关
            //改目标数量
            Debug.Log("过关");
            RestData();
        }
        ChangeUI();
    }
    //改变UI
    void ChangeUI()
    {
        InPlayUI.Instance.SetMessage(FindRT.ToString() + Separator + OverNum);
    }

    /// <summary>
    /// 对应类型添加
    /// </summary>
    /// <param name="tar"></param>
    void AddData(Item tar)
    {
        if (AllCloneItem.ContainsKey(tar.MyData.类型))
        {
            AllCloneItem[tar.MyData.类型].Add(tar);
        }
        else
        {
            List<Item> l = new List<Item>();
            l.Add(tar);
            AllCloneItem.Add(tar.MyData.类型, l);
        }
    }

    /// <summary>
    /// True when the point lies outside the rectangle from ScopePs[0] (lower left) to ScopePs[1]
    /// (upper right); points on an edge count as inside.
    /// </summary>
    bool OutTheMatrix(Vector3 tar)
    {
        if (tar.x < ScopePs[0].position.x)
        {
            return true;
        }
        else

        if (tar.x > ScopePs[1].position.x)
        {
            return true;
        }
        else

        if (tar.y < ScopePs[0].position.y)
        {
            return true;
        }
        else
        if (tar.y > ScopePs[1].position.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 移除对应类型的数据
    /// </summary>
    /// <param name="tar"></param>
    public void RemoveTheData(Item tar)
    {
        AllCloneItem[tar.MyData.类型].Remove(tar);
        Destroy(tar.gameObject);
        // If fewer target items remain than OverNum, ChangeNum subtracts the difference: OverNum 5
        // with 3 left calls ChangeNum(-2), giving 3, and 0 left ends the round. The FindRT key
        // exists because RestData only picks types on the grid.
        if (OverNum > AllCloneItem[FindRT.ToString()].Count)
        {//被盖住移除后，目标数量不超过剩下的
            ChangeNum(AllCloneItem[FindRT.ToString()].Count - OverNum);
        }
    }

    public void ClearData()
    {
        foreach (List<Item> item in AllCloneItem.Values)
        {
            for (int i = 0; i < item.Count; i++)
            {
                Destroy(item[i].gameObject);
            }
            item.Clear();
        }
    }

    void RestData()
    {
        changeSpeed = false;
        outTime = false;
        lookRecord = false;
        runSpeed = 0;
        ClearData();
        AllItem.position = Vector3.zero;
        CloneOBJ();
        // Redraws FindRT from the first four RubbishType values until it names a type with at
        // least one item on the grid.
        do
        {//只找网格里有的类型
            FindRT = (RubbishType)Random.Range(0, 4);
        } while (!AllCloneItem.ContainsKey(FindRT.ToString()) || AllCloneItem[FindRT.ToString()].Count == 0);
        // With more than five matching items the target is a random count from 5 to one less than
        // the total, otherwise all of them; 12 items give 5 to 11, and 3 give 3.
        OverNum = AllCloneItem[FindRT.ToString()].Count>5? Random.Range(5, AllCloneItem[FindRT.ToString()].Count) : AllCloneItem[FindRT.ToString()].Count;

        getTime = MaxTime.Evaluate(OverNum / 100f);
        TimeUI.Instance.RestData((int)getTime, (int)(getTime*6));
        ChangeUI();

    }
}
