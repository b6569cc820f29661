/*
 * On each enable, launches the object from its current position toward pointB along a projectile
 * path with a random flight time and vertical acceleration. It also fades and shrinks the object.
 * After the flight time it tells the train main page to update with isdia.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyToTheTarget : MonoBehaviour
{
    /// <summary> 默认速度 </summary>
    public float speed = 2f;
    public float Rotatespeed = 1f;

    public Transform TargetPos;
    public bool isdia;
    public float time = 2.5f;
    public float g = -10;
    public Transform pointA;//出生点
    public Transform pointB;//目标点
    private Vector3 speedV3;
    private Vector3 Gravity;
    private float dTime;
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        // i is an integer from -8 to 7 because the upper bound is excluded, so g ranges from -0.8
        // to 0.7.
        int i = Random.Range(-8, 8);
        time = Random.Range(1.1f, 1.4f);
        g = i / 10f;
        pointA.position = transform.position;

        // The velocity comes from the constant-acceleration formula for a path that ends at pointB
        // after time seconds. Example: a 1 unit rise with time 1.25 and g -0.5 needs 0.8 + 0.3125
        // = 1.1125 units a second.
        speedV3 = new Vector3((pointB.position.x - pointA.position.x) / time,
            (pointB.position.y - pointA.position.y) / time - 0.5f * g * time,
            (pointB.position.z - pointA.position.z) / time);

        Gravity = Vector3.zero;
        dTime = 0;

        sys._instance.add_alpha_anim(this.gameObject, 0.7f, 1f, 0f, 0.6f);
        sys._instance.add_scale_anim(this.gameObject, 0.7f, 1f, 0.5f, 0.3f);

        StartCoroutine(ManagerCtrl._instance.DelayFunc(time, delegate ()
        {
            TrainMainPage._instance.UpdateDia(isdia);
        }));
    }

    private void FixedUpdate()
    {
        // Gravity holds the velocity g*t on y, so adding it each step applies the acceleration.
        // dTime restarts at 0 on each enable.
        Gravity.y = g * (dTime += Time.fixedDeltaTime);
        // Translate moves along the object's local axes by default.
        transform.Translate(speedV3 * Time.fixedDeltaTime);
        transform.Translate(Gravity * Time.fixedDeltaTime);
    }
}
