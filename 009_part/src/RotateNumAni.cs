/*
 * Animates a single rolling digit like an odometer wheel. Three UI_SpriteLabel objects at topPos,
 * midPos and btoPos show curNum-1, curNum and curNum+1, wrapping within 0-9. MoveToNum sets the
 * target and refreshes those digits. Update slides the labels one digit step at a time, swapping
 * their roles after each step, until curNum equals targetNum, and then puts them back on the three
 * positions. targetNum must be 0 to 9, because curNum always wraps inside that range and movement
 * stops only on equality.
 */
using UnityEngine;

public class RotateNumAni : MonoBehaviour
{
    public int targetNum = 0;
    int curNum = 0;
    public float speed = 1;
    bool moveNumDown = false;

    public UI_SpriteLabel topSprite;
    public UI_SpriteLabel midSprite;
    public UI_SpriteLabel btoSprite;
    public Vector3 topPos;
    public Vector3 midPos;
    public Vector3 btoPos;

    bool isPositionRight = false;

    public bool ignoreTimeScale;

    public void MoveToNum(int _target)
    {
        targetNum = _target;
        int topNum = 0;
        int btoNum = 0;

        // Example: curNum 0 shows 9 above it, and curNum 9 shows 0 below it.
        if (curNum - 1 < 0)
        {
            topNum = 9;
        }
        else
        {
            topNum = curNum - 1;
        }

        if (curNum + 1 > 9)
        {
            btoNum = (curNum + 1) % 10;
        }
        else
        {
            btoNum = curNum + 1;
        }
        topSprite.ShowSingleSprite("" + topNum);

        midSprite.ShowSingleSprite("" + curNum);
        btoSprite.ShowSingleSprite("" + btoNum);
    }

    void StartAni()
    {
        if (targetNum == curNum)
            return;
    }

    float startTime = 0;

    void Update()
    {
        if (targetNum == curNum)
        {
            if (isPositionRight == false)
            {
                // After the last step the relabeled label still sits where the step left it, so
                // all three are put back on their rest positions once, guarded by isPositionRight.
                if (!((midSprite.transform.localPosition == midPos)
                    && (topSprite.transform.localPosition == topPos)
                    && (btoSprite.transform.localPosition == btoPos)))
                {
                    topSprite.transform.localPosition = topPos;
                    btoSprite.transform.localPosition = btoPos;
                    midSprite.transform.localPosition = midPos;
                }
                isPositionRight = true;
            }
            return;

        }
        isPositionRight = false;
        // With ignoreTimeScale set, RealTime.deltaTime keeps the roll moving when Time.timeScale
        // is 0.
        float dealTime = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        // Speed scales with the steps left along the shorter way round: a distance d below 5 stays
        // d, and d from 5 to 9 becomes 10 - d. Example: curNum 1 and target 9 give d 8, so 5 - 3 =
        // 2.
        int dealSpeed = Mathf.Abs(targetNum - curNum);
        if (dealSpeed >= 5)
        {
            dealSpeed = 5 - (dealSpeed % 5);
        }
        // startTime is the Lerp parameter for the current step; Vector3.Lerp clamps it at 1, so
        // the moving label lands exactly on its end position and the equality test below fires.
        startTime += dealTime * dealSpeed * speed;
        float t = startTime;

        // Chooses the direction with fewer steps, and a distance of exactly 5 counts down.
        // Example: 1 to 9 counts down 1, 0, 9; 8 to 2 counts up 8, 9, 0, 1, 2.
        if (curNum % 10 > targetNum)
        {
            moveNumDown = Mathf.Abs(curNum - targetNum) <= 5;
        }
        else
        {
            moveNumDown = Mathf.Abs(curNum - targetNum) >= 5;
        }


        if (moveNumDown)
        {
            midSprite.transform.localPosition = Vector3.Lerp(midPos, btoPos, t);
            topSprite.transform.localPosition = Vector3.Lerp(topPos, midPos, t);
            if (midSprite.transform.localPosition == btoPos)
            {
                curNum--;
                if (curNum < 0)
                {
                    curNum = 9;
                }
                startTime = 0;
                // Rotates the roles: the label now at midPos becomes mid, the one pushed to btoPos
                // already shows the new curNum+1 and becomes bottom, and the old bottom becomes
                // top with the new curNum-1.
                UI_SpriteLabel temp = midSprite;
                midSprite = topSprite;
                topSprite = btoSprite;
                btoSprite = temp;
                int s = curNum - 1 < 0 ? 9 : curNum - 1;
                topSprite.ShowSingleSprite("" + s);
            }
        }
        else
        {
            midSprite.transform.localPosition = Vector3.Lerp(midPos, topPos, t);
            btoSprite.transform.localPosition = Vector3.Lerp(btoPos, midPos, t);
            if (midSprite.transform.localPosition == topPos)
            {
                curNum++;
                curNum %= 10;
                startTime = 0;
                // Mirror of the downward step: the old bottom, now at midPos, becomes mid, the old
                // mid that reached topPos becomes top showing the new curNum-1, and the old top is
                // relabeled curNum+1 as the new bottom.
                UI_SpriteLabel temp = midSprite;
                midSprite = btoSprite;
                btoSprite = topSprite;
                topSprite = temp;
                btoSprite.ShowSingleSprite("" + (curNum + 1) % 10);
            }
        }
    }
}
