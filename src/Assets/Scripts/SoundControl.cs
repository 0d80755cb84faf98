/*
 * Plays short sounds, but only while VolumeController reports sound on. PlaySource(Sound) sets a
 * clip on the shared AudioSource, the first ButtonDown clip for 按键 or a random ItemDown clip for
 * 放下, and plays it. PlaySource(bool) plays E[1] for true, or E[0] plus a vibration for false, as
 * one-shot clips at this object's position, leaving the shared source untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SoundControl : MonoBehaviour
{
    public static SoundControl Instance;

    public AudioSource AudioSource;

    [Header("物品落下音效")]
    public List<AudioClip> ItemDown=new List<AudioClip>();

    [Header("按键音效")]
    public List<AudioClip> ButtonDown = new List<AudioClip>();
    [Header("正确错误音效")]
    public List<AudioClip> E= new List<AudioClip>();

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //方便拓展资源
    public void PlaySource(Sound id)
    {
        if (VolumeController.Instance.blVolume )
        {
            switch (id)
            {
                case Sound.按键:
                    AudioSource.clip = ButtonDown[0];
                    break;
                case Sound.放下:
                    AudioSource.clip = ItemDown[Random.Range(0, ItemDown.Count)];

                    break;
                default:
                    break;
            }


            // Other Sound values keep the previous clip and replay it.
            AudioSource.Play();
        }
  
    }

    //有感的声音
    public void PlaySource(bool b)
    {
        if (VolumeController.Instance.blVolume )
        {


        if (b)
        {
            AudioSource.PlayClipAtPoint(E[1], transform.position);
        }
        else
        {
            AudioSource.PlayClipAtPoint(E[0], transform.position);
            Handheld.Vibrate();//震动
        }
        }
    }

}
