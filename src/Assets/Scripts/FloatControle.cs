/*
 * While CanWork is true, spawns a floating decoration each second at a random x along a fixed
 * height, giving it a random move mode from AllMoveMode and a random item sprite from ItemControl,
 * and tracks every clone in allClone. Setting CanWork false destroys all tracked clones and
 * empties the list. Each Float takes itself out of the list through RemoveTheData when its own
 * lifetime ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloatControle : MonoBehaviour
{
    public static FloatControle Instance;

    public Transform AllFloat;
    public GameObject FloatPre;

    private bool canWork = true;

    public MoveMode[] AllMoveMode =new MoveMode[4];

    private Vector3 clonePos;
    private readonly float minX= -2.8f;
    private readonly float maxX= 2.8f;
    private readonly float theY= 9f;

    private Float cloneFloat;

    private List<Float>allClone=new List<Float>();

    /// <summary>
    /// One-second timer running from construction; Update refills it after each spawn, giving one
    /// clone per second.
    /// </summary>
    private Timer timer=new Timer(1,true);

    public bool CanWork
    {
        get { return canWork; }
        set { SetCanWork(value); }
    }
    void SetCanWork(bool b)
    {
        canWork = b;

        if (canWork==false)
        {
            ClearData();
        }
    }

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (canWork && timer.TimeIsOver())
        {
            CloneFloat();
            timer.RestoreTimer();
        }
    }

    void CloneFloat()
    {
        clonePos.Set(Random.Range(minX, maxX), theY, 0);
        cloneFloat = Instantiate(FloatPre,clonePos,FloatPre.transform.rotation,AllFloat).GetComponent<Float>();
        cloneFloat.SetData(AllMoveMode[Random.Range(0, AllMoveMode.Length)], ItemControl.Instance.GetSprite());
        allClone.Add(cloneFloat);
    }

    public void ClearData()
    {
        for (int i = 0; i < allClone.Count; i++)
        {
            Destroy(allClone[i].gameObject);
        }
        allClone.Clear();
    }

    public void RemoveTheData(Float tar)
    {
        allClone.Remove(tar);
    }
}
