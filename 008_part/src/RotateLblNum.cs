/*
 * Rolls a single digit like an odometer: three labels sit in top, middle and bottom slots, and
 * Update slides middle toward top and bottom toward middle until the digit reaches TargetNum.
 * SetNum jumps at once, while MoveToNum only sets the target and texts and leaves the rolling to
 * Update.
 */
using UnityEngine;

public class RotateLblNum : MonoBehaviour {

    public float Speed = 1;

    public UILabel TopLbl;
    public UILabel MidLbl;
    public UILabel BtmLbl;
    public Vector3 TopPos;
    public Vector3 MidPos;
    public Vector3 BtmPos;

    public int TargetNum = 0;


    private int curNum = 0;
    private float startTime = 0;

    private bool isPositionRight = false;

    public void MoveToNum(int target)
    {
        TargetNum = target;
        TopLbl.text = (curNum - 1) + "";
        MidLbl.text = curNum + "";
        if (curNum + 1 < 10) BtmLbl.text = (curNum + 1) + "";
        else BtmLbl.text = "0";
    }

    public void SetNum(int num)
    {
        TargetNum = num;
        curNum = num;
        TopLbl.text = (curNum - 1) + "";
        MidLbl.text = curNum + "";
        if (curNum + 1 < 10) BtmLbl.text = (curNum + 1) + "";
        else BtmLbl.text = "0";
        TopLbl.transform.localPosition = TopPos;
        BtmLbl.transform.localPosition = BtmPos;
        MidLbl.transform.localPosition = MidPos;
    }

    private void Update()
    {
        if (TargetNum == curNum)
        {
            if (isPositionRight == false)
            {
                if (MidLbl.transform.localPosition != MidPos || TopLbl.transform.localPosition != TopPos || BtmLbl.transform.localPosition != BtmPos)
                {
                    TopLbl.transform.localPosition = TopPos;
                    BtmLbl.transform.localPosition = BtmPos;
                    MidLbl.transform.localPosition = MidPos;
                }
                isPositionRight = true;
            }
            return;
        }

        isPositionRight = false;
        int distance = Mathf.Abs(TargetNum - curNum);

        // Progress scales with the gap, so a distance of 4 at Speed 1 advances four times faster
        // than a distance of 1; Lerp clamps at 1, so Mid lands exactly on TopPos.
        startTime += Time.deltaTime * distance * Speed;
        MidLbl.transform.localPosition = Vector3.Lerp(MidPos, TopPos, startTime);
        BtmLbl.transform.localPosition = Vector3.Lerp(BtmPos, MidPos, startTime);
        // Each finished step counts up modulo 10 whatever the direction, so going from 8 to 2
        // passes 9, 0, 1 and 2; the labels then swap roles, and the old top becomes the new bottom
        // showing the following digit.
        if (MidLbl.transform.localPosition == TopPos)
        {
            curNum += 1;
            curNum %= 10;
            startTime = 0;
            UILabel temp = MidLbl;
            MidLbl = BtmLbl;
            BtmLbl = TopLbl;
            TopLbl = temp;
            int nextNume = curNum + 1;
            nextNume %= 10;
            BtmLbl.text = nextNume + "";
        }
    }

    public void SetNumColor(Color numColor)
    {
        TopLbl.color = numColor;
        MidLbl.color = numColor;
        BtmLbl.color = numColor;
    }
}
