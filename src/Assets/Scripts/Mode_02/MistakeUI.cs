/*
 * Shows up to three mistake icons. Open toggles the panel and always resets the count, hiding
 * every icon. Each ShowMistake reveals the next icon, and the third call disables RangeItemControl
 * and sets GameType.Over one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MistakeUI : MonoBehaviour
{
    public static MistakeUI Instance;
    public GameObject ContentOBJ;
    public GameObject[] AllImage;

    int id;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {


    }
    public void Open(bool b)
    {
        ContentOBJ.SetActive(b);
        RestData();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ShowMistake()
    {
        AllImage[id].SetActive(true);
        id++;
        // Only an exact count of 3 ends the game, so the counter must be reset through RestData
        // between games.
        if (id == 3)
        {
            RangeItemControl.Instance.enabled = false;
            Invoke("Die", 1);
        }
    }

    private void Die()
    {
        GameControl.Instance.MyType = GameType.Over;
    }

    public void RestData()
    {
        id = 0;
        for (int i = 0; i < AllImage.Length; i++)
        {
            AllImage[i].SetActive(false);
        }
    }

}
