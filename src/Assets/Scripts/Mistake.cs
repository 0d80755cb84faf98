/*
 * Holds a sprite and a field-by-field copy of an ItemData for one wrongly sorted item, so later
 * edits to the source data do not reach it; ClearData nulls the fields but keeps the object.
 */
using UnityEngine;

/// <summary>
/// 用来装载错误数据
/// </summary>
public class Mistake
{
    public ItemData MyData;
    public Sprite MySP;

    public Mistake()
    {
        MyData=new ItemData();
    }
    public Mistake(Sprite sp,ItemData tar)
    {
        MySP = sp;
        SetItemData(tar);
    }

    public void SetData(Sprite sp, ItemData tar)
    {
        MySP = sp;
        SetItemData(tar);
    }

    void SetItemData(ItemData tar)
    {
        MyData = new ItemData() { 
            名字 =tar.名字,
            描述 =tar.描述,
            类型 =tar.类型,
        };
    }

    public void ClearData()
    {
        MyData.名字=null;
        MyData.描述=null;
        MyData.类型=null;
        MySP= null;
    }
}
