/*
 * Rolls a single digit like an odometer with three sprite labels in top, middle and bottom slots.
 * Update slides the middle label toward topPos and the bottom one toward midPos. Each arrival
 * advances the digit by one modulo 10 and rotates the three references, so the label that reached
 * the top is reused at the bottom. Stepping continues until curNum equals targetNum, then the
 * labels snap to their slots once.
 */
using UnityEngine;

public class RotateNumAniV2 : MonoBehaviour
{
	public UI_SpriteLabel topSprite;
	public UI_SpriteLabel midSprite;
	public UI_SpriteLabel btoSprite;
	public Vector3 topPos;
	public Vector3 midPos;
	public Vector3 btoPos;
	public int targetNum;
	public float speed = 1f;
	public bool ignoreTimeScale;

	int curNum = 0;
	bool isPositionRight = false;
	float startTime = 0f;

	public void MoveToNum(int _target)
	{
		targetNum = _target;
		topSprite.ShowSingleSprite((curNum-1).ToString());
		midSprite.ShowSingleSprite ((curNum).ToString());
		// Below 9 the next digit wraps to 0.
		if ((curNum + 1) >= 10) {
			btoSprite.ShowSingleSprite ("0");
		} else {
			btoSprite.ShowSingleSprite ((curNum+1).ToString ());
		}
	}

	void StartAni()
	{
		if (targetNum == curNum) {
			return;
		}
	}

	void Update()
	{
		if (targetNum == curNum) {
			if (!isPositionRight) {
				if (midSprite.transform.localPosition == midPos &&
					topSprite.transform.localPosition == topPos &&
					btoSprite.transform.localPosition == btoPos) {
				} else {
					topSprite.transform.localPosition = topPos;
					btoSprite.transform.localPosition = btoPos;
					midSprite.transform.localPosition = midPos;
				}
				isPositionRight = true;
			}
		} else {
			isPositionRight = false;
			float dTime = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
			int difValue = Mathf.Abs (targetNum - curNum);
			// Speed grows with distance to the target: 3 digits away moves three times as fast as
			// 1 away; Lerp clamps the fraction at 1, so the middle label lands exactly on topPos.
			startTime += dTime * difValue * speed;
			float posPercent = startTime;
			midSprite.transform.localPosition = Vector3.Lerp (midPos, topPos, posPercent);
			btoSprite.transform.localPosition = Vector3.Lerp (btoPos, midPos, posPercent);

			if (midSprite.transform.localPosition == topPos) {
				curNum += 1;
				// Counting only goes upward: from 8 to a target of 2 it steps 9, 0, 1, 2.
				curNum %= 10;
				startTime = 0f;

				UI_SpriteLabel tempSprite = midSprite;
				midSprite = btoSprite;
				btoSprite = topSprite;
				topSprite = tempSprite;

				int btoNum = (curNum + 1);
				btoNum %= 10;
				btoSprite.ShowSingleSprite (btoNum.ToString());
			}
		}
	}
}
