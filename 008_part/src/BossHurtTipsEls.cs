/*
 * Shows one floating damage number near a position and hides itself after Lifetime seconds, so
 * callers can pool instances by checking IsAvailable. Show marks the element busy, adds a random
 * offset within ±OffsetX/±OffsetY, and starts the tweens. Update counts down and frees the element
 * again. Damage above 1000 first grows in from a tenth of its scale, then fades, and rises higher
 * and longer.
 */
using UnityEngine;

public class BossHurtTipsEls : MonoBehaviour
{
    public UILabel TipsLbl;
    public float OffsetX = 100;
    public float OffsetY = 50;
    public float Lifetime = 2;

    public TweenPosition TpCurve;
    public TweenAlpha TaCurve;
    public TweenScale TsCurve;

    [HideInInspector]
    public bool IsAvailable = true;

    private float tempTime;

    public void Show(int hurtNum,Vector3 fromPos)
    {
        IsAvailable = false;

        tempTime = Lifetime;
        gameObject.SetActive(true);
        TipsLbl.text = "-" + hurtNum;

        float ranX = Random.Range(-OffsetX, OffsetX);
        float ranY = Random.Range(-OffsetY, OffsetY);

        Vector3 tempPos = fromPos + new Vector3(ranX, ranY, 0);
        
        // For example, 1500 takes the big path, while exactly 1000 takes the normal one.
        bool isBigTypeTips = hurtNum > 1000;

        if(isBigTypeTips)
        {
            transform.localScale = Vector3.one * 0.1f;
            transform.localPosition = tempPos;
            
            TsCurve.ResetToBeginning();
            TsCurve.PlayForward();

            // The fade waits for the scale tween to finish, and the rise spans both, so the text
            // keeps moving until it has faded.
            TaCurve.delay = TsCurve.duration;
            TaCurve.ResetToBeginning();
            TaCurve.PlayForward();

            TpCurve.from = transform.localPosition;
            TpCurve.to = tempPos + new Vector3(0,150,0);
            TpCurve.duration = TaCurve.delay + TaCurve.duration;
            TpCurve.ResetToBeginning();
            TpCurve.PlayForward();
        }
        else
        {
            transform.localScale = Vector3.one;

            TpCurve.from = tempPos;
            TpCurve.to = tempPos + new Vector3(0, 80, 0);
            TpCurve.duration = TaCurve.duration;
            TpCurve.ResetToBeginning();
            TpCurve.PlayForward();

            TaCurve.delay = 0;
            TaCurve.ResetToBeginning();
            TaCurve.PlayForward();
        }
    }

    void Update()
    {
        if(gameObject.activeSelf)
        {
            tempTime -= Time.deltaTime;
            if(tempTime <= 0)
            {
                gameObject.SetActive(false);
                IsAvailable = true;
            }
        }
    }
}
