/*
 * Displays one entry: SetData puts a sprite, a type string and a description string into its UI
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGrid : MonoBehaviour
{
    //宝存对应的物体
    public Image MyImage;
    public Text TypeText;
    public Text DescribeText;

    public void SetData(Sprite sp,string ts, string ds)
    {
        MyImage.sprite = sp;
        TypeText.text = ts;
        DescribeText.text = ds;
    }
}
