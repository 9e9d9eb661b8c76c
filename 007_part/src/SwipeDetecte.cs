/*
 * Reads only the first touch. Began arms a swipe, and once the touch travels minSwipeDistance its
 * direction goes through AcceptSwipe before HandleSwipe. Subclasses can use AcceptSwipe to reject
 * the direction or change it.
 */
using UnityEngine;

/// <summary>
/// 手势检测：读取触摸，滑动超过最小距离时按方向调用HandleSwipe
/// </summary>
public class SwipeDetecte : MonoBehaviour
{
    public float minSwipeDistance = 50f;
    private Vector2 touchStart;
    private bool touching = false;

    protected virtual void Update()
    {
        if (Input.touchCount == 0)
            return;
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            touchStart = touch.position;
            touching = true;
        }
        else if (touching && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended))
        {
            Vector2 delta = touch.position - touchStart;
            if (delta.magnitude >= minSwipeDistance)
            {
                // Disarming here fires at most one swipe per touch until the next Began.
                touching = false;
                // The larger axis wins and ties count as vertical; a delta of (60,-30) gives
                // Right.
                SwipeDir dir = Mathf.Abs(delta.x) > Mathf.Abs(delta.y)
                    ? (delta.x > 0 ? SwipeDir.Right : SwipeDir.Left)
                    : (delta.y > 0 ? SwipeDir.Up : SwipeDir.Down);
                if (AcceptSwipe(ref dir))
                    HandleSwipe(dir);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // A short touch that ends only disarms.
                touching = false;
            }
        }
    }

    /// <summary>
    /// 是否处理本次滑动
    /// </summary>
    protected virtual bool AcceptSwipe(ref SwipeDir swipeDir)
    {
        return enabled;
    }

    public virtual void HandleSwipe(SwipeDir swipeDir)
    {
    }
}
