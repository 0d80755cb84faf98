/*
 * Plays background music: changeBgm picks one of the first two clips in bgmMap at random and plays
 * it on bgmAS, and Start does so only when VolumeController reports sound on.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgmController : MonoBehaviour
{
    public static BgmController Instance;

    public List<AudioClip> bgmMap;
    public AudioSource bgmAS;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (VolumeController.Instance.blVolume)
        {
            changeBgm();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void changeBgm()
    {
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1 and only bgmMap[0]
        // and bgmMap[1] are used.
        switch (Random.Range(0,2))
        {
            case 0:

                bgmAS.clip = bgmMap[0];
                bgmAS.Play();
                break;
                case 1:

                bgmAS.clip = bgmMap[1];
                bgmAS.Play();
                break;
        }

   
    }
}
