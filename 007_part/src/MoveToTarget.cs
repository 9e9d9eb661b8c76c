/*
 * Throws the object along an arc onto a point. MoveTo fixes a flat heading, works out the upward
 * launch speed that lands it on the target after moveTime, turns the collider off and schedules
 * destruction after destroyTime seconds. Update then advances time and calls Bounce each frame,
 * applying gravity and moving along the heading. Awake must run before MoveTo because both rely on
 * the cached Self.
 */
using UnityEngine;
public class MoveToTarget : MonoBehaviour {
    public float gravity = 120f;
    private Vector3 target;
    private float bounceSpeedY = 15;
    public float speed = 50f;
    private float moveTime = 0;
    private bool isMove = false;
    public float destroyTime = 3;
    private float time=0;
    public void Awake()
    {
        Self = transform;
    }
    public void MoveTo(Vector3 pos)
    {
        target = pos;
        // The vertical part is zeroed before normalizing, so the heading is a flat unit vector and
        // all vertical motion comes from bounceSpeedY.
        bounceDiretion = target - Self.position;
        bounceDiretion.y = 0;
        bounceDiretion = bounceDiretion.normalized;
        isMove = true;
        bounceSpeedY = GetBounceSpeedY(Self.position, target, speed, gravity);
        Debug.Log("bounceSpeedY:" + bounceSpeedY);
        GetComponent<Collider>().enabled=false;
        Destroy(gameObject,destroyTime);
    }
    private Transform Self;
    public void Update()
    {
        if (isMove)
        {
            // If speed is 5 or less, moveTime keeps its previous value (0 at first), so this never
            // passes and the object stays still.
            if (time < moveTime)
            {
                time += Time.deltaTime;
                Bounce();
                // The collider comes back on once the flight time is used up, even if the snap in
                // Bounce never fired.
                if (time >=moveTime)
                {
                    GetComponent<Collider>().enabled = true;
                }
            }
        }
     
    }

    private Vector3 moveDir;
    /// <summary>
    /// 弹跳
    /// </summary>
    public void Bounce()
    {

        bounceSpeedY -= gravity * Time.deltaTime;

        moveDir = bounceDiretion * speed;
        moveDir.y += bounceSpeedY;
        // The object snaps to the target when the remaining squared distance is less than this
        // frame's squared step, so it cannot overshoot.
        if ((target - Self.position).sqrMagnitude < (moveDir * Time.deltaTime ).sqrMagnitude)
        {
            Self.position = target;
            GetComponent<Collider>().enabled = true;
        }
        else
        {
            Self.Translate(moveDir * Time.deltaTime, Space.World);
        }
    }
    Vector3 bounceDiretion;

    /// <summary>
    /// 获得Y速度
    /// </summary>
    /// <param name="start"></param>
    /// <param name="target"></param>
    /// <param name="speed"></param>
    /// <param name="gravity"></param>
    /// <returns></returns>
    private float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity)
    {
        if (speed > 5) { 
            Vector3 selfPos = start;
            Vector3 targetPos = target;
            // The dot product of the full offset with the flat unit direction gives the horizontal
            // distance, so moveTime is that distance divided by speed; e.g. (0,0,0) to (30,6,40)
            // at speed 50 gives 50/50 = 1 s.
            moveTime = Vector3.Dot(targetPos - selfPos, (new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(selfPos.x, 0, selfPos.z)).normalized) / speed;
            float t = moveTime;
            float h = targetPos.y - selfPos.y;
            // This comes from h = v·t − g·t²/2; with g 120, t 1 and h 6 it gives 60 + 6 = 66.
            float launchVelocityY = gravity * t * 0.5f + h / t;
            return launchVelocityY;
        }
        else
        {
            return 0;
        }
    }
}
