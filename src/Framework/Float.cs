/*
 * A floating decoration driven by the MoveMode and sprite that SetData gives it. Each frame it
 * adds the x and y curves, sampled at a running time that starts at 0.1 and grows by deltaTime, to
 * its position. It also turns by a per-frame angle drawn once from the z curve. Eight seconds
 * after Start it leaves FloatControle's list and is destroyed.
 */
using UnityEngine;

public class Float : MonoBehaviour
{
    public MoveMode MyMoveMode;
    public SpriteRenderer MySR;
    public SpriteRenderer SonSR;


    private bool canMove;
    float speed = 0.1f;
    Vector3 pos;
    float angleSpeed;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Die", 8);
    }

    // Update is called once per frame
    void Update()
    {
        MoveThePos();
    }

    void MoveThePos()
    {
        if (canMove)
        {
            speed += Time.deltaTime;
            pos.Set(MyMoveMode.x.Evaluate(speed), MyMoveMode.y.Evaluate(speed), 0);
            transform.position += pos;

            transform.Rotate(Vector3.forward * angleSpeed);
        }
    }

    public void SetData(MoveMode mm, Sprite sp)
    {
        canMove = true;
        MySR.sprite = sp;
        SonSR.sprite = sp;

        MyMoveMode = mm;
        angleSpeed = MyMoveMode.z.Evaluate(Random.Range(0, 1f));
    }

    void Die()
    {
        FloatControle.Instance.RemoveTheData(this);
        Destroy(gameObject);
    }
}
