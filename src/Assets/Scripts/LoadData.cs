/*
 * During Start, reads the resource named by AllString.OcName as a JSON array with LitJson and
 * copies each element's 名字, 类型 and 描述 strings into an ItemData in AllData. FindData searches
 * linearly by 名字, which callers pass as a sprite name, so a repeated name only ever returns its
 * first entry. When nothing matches it logs and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

//json数据类
[System.Serializable]
public class ItemData
{
    public string 名字;
    public string 类型;
    public string 描述;
}

//加载数据类
public class LoadData : MonoBehaviour
{
    public static LoadData Instance;
    public List<ItemData> AllData=new List<ItemData>();

    private void Awake()
    {
        Instance = this;

    }

    // Start is called before the first frame update
    void Start()
    {

        Load();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Load()
    {
        JsonData _tempALL = JsonMapper.ToObject(Resources.Load(AllString.OcName).ToString());

        for (int i = 0; i < _tempALL.Count; i++)
        {
            ItemData data = new ItemData();
            data.名字 = _tempALL[i]["名字"].ToString();
            data.类型 = _tempALL[i]["类型"].ToString();
            data.描述 = _tempALL[i]["描述"].ToString();

            AllData.Add(data);
        }
    }

    public ItemData FindData (string _name)
    {
        for (int i = 0; i < AllData.Count; i++)
        {
            if (AllData[i].名字==_name)
            {
                return AllData[i];
            }
        }
        Debug.Log("没有找到:"+_name);
        return null;
    }
}
