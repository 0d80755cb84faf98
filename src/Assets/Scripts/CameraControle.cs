using UnityEngine;

public class CameraControle : MonoBehaviour
{
    public Camera Ca;

    [Header("目标分辨率")]
    public Vector2 TargetPix;

    [Header("场景分辨率")]
    public Vector2 ScrenePix;


    // Start is called before the first frame update
    void Start()
    {
        GetScenePix();
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Reads the screen size once at start; later resizes are not picked up, since Update is empty.
    /// </summary>
    void GetScenePix()
    {
        ScrenePix.Set(Screen.width, Screen.height);
    }
}
