/*
 * Running variant whose Move only moves forward. HandleSwipe matches all four directions and the
 * default, but does nothing for any of them.
 */
using UnityEngine;

public class RunAndScroll : Running
{
    public override void Init()
    {
        base.Init();
    }
    public override void Move()
    {
        MoveForward();
    }
    public override void HandleSwipe(SwipeDir swipeDir)
    {
        switch (swipeDir)
        {
            case SwipeDir.Up:
                break;
            case SwipeDir.Down:
                break;
            case SwipeDir.Left:
                break;
            case SwipeDir.Right:
                break;
            default:
                break;
        }
    }
}
