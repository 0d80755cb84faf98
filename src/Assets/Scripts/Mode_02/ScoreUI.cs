/*
 * Keeps a running integer score and copies it into a Text. AddScore adds any amount, including a
 * negative one, and RestData, which also runs in Start, sets it back to zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreUI : MonoBehaviour
{
    //分数
    public static ScoreUI Instance;

    [Header("当前分数")]
    public int NowScore;
    public Text ScoreText;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        RestData();
    }

    public void AddScore(int num)
    {
        NowScore += num;
        ScoreText.text = NowScore.ToString();
    }

    public void RestData()
    {
        NowScore = 0;
        ScoreText.text = NowScore.ToString();
    }
}
