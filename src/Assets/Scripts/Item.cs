/*
 * A sprite-backed item whose data and sprite come from ChangeTheItemData. With pc true it adds a
 * trigger PolygonCollider2D, and Start destroys that collider one second later. During that
 * second, an item touched by a larger Player-tagged item is removed from RangeItemControl and
 * destroyed; otherwise it is nudged down and left by a quarter unit.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [Header("自己精灵")]
    public SpriteRenderer MySprite;

    //要求size=sprite.size
    [Header("3D触发器")]
    public BoxCollider detection;

    public ItemData MyData=new ItemData();

    Collider2D myPc2D;

    private void Awake()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        if (detection!=null)
        {
            // Sizes the 3D box to the sprite's bounds with a thin 0.2 depth, so raycasts against
            // it cover the visible sprite.
            detection.size=new Vector3(MySprite.sprite.bounds.size.x, MySprite.sprite.bounds.size.y,0.2f);
        }
        Invoke("ClearPolygonCollider", 1);
    }

    public void ChangeTheItemData(ItemData data,Sprite sp,bool pc=false)
    {
        MySprite.sprite=sp;
        if (pc)
        {
             myPc2D = gameObject.AddComponent<PolygonCollider2D>();//碰撞增加成碰撞检测
             myPc2D.isTrigger = true;
        }

        //添加数据
        MyData.名字 = data.名字;
        MyData.类型 = data.类型;
        MyData.描述 = data.描述;
    }

    //清除2D碰撞
    void ClearPolygonCollider()
    {
        Destroy(myPc2D);
    }

    private void OnTriggerEnter2D(Collider2D it)
    {
        if (it.CompareTag(RangeItemControl.PlayerTag))
        {
            if (it.GetComponent<Item>().MySprite.sprite.bounds.size.magnitude> MySprite.sprite.bounds.size.magnitude)
            {
                //更大覆盖更小的
                RangeItemControl.Instance.RemoveTheData(this);         
                Destroy(gameObject);
            }
            else
            {
                //不比对方小时
                //位置偏差(被覆盖的会偏移)
                transform.position -=Vector3.one/4;
            }
        }
    }
}
