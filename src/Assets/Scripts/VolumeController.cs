/*
 * Keeps the sound on/off setting in PlayerPrefs under "volume", where 1 means on and 2 means off,
 * and mirrors it in blVolume and the button sprite. On Awake a stored 0, which GetInt also returns
 * when the key is absent, becomes on: changeVolume runs with blVolume still false. changeVolume
 * flips the flag, stores it and swaps the sprite, then either stops the music or picks and starts
 * a new track.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 音响控制
/// </summary>
public class VolumeController : MonoBehaviour
{
    public AudioSource bgmAs;

    public static VolumeController Instance;

    /// <summary>
    /// 是否开启音响
    /// </summary>
    public bool blVolume;
    public List<Sprite> voSprite;
    public Image voImage;


    private void Awake()
    {
        Instance = this;

        switch (PlayerPrefs.GetInt("volume"))
        {
            case 0:
                PlayerPrefs.SetInt("volume", 1);
                changeVolume();
                voImage.sprite = voSprite[0];

                break;
            case 1:
                blVolume = true;
                voImage.sprite = voSprite[0];
                break;
            case 2:
                blVolume = false;
                voImage.sprite = voSprite[1];
                break;
            default:
                break;
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void changeVolume()
    {
        if (blVolume)
        {
            PlayerPrefs.SetInt("volume", 2);
            blVolume = !blVolume;
            voImage.sprite = voSprite[1];

            //停下bgm
            bgmAs.Stop();

        }
        else
        {
            PlayerPrefs.SetInt("volume", 1);
            blVolume = !blVolume;
            voImage.sprite = voSprite[0];

            //播放bgm
            BgmController.Instance.changeBgm();

            bgmAs.Play();

        }
    }
}
