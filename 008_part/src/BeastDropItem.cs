/*
 * Launches the attached ThrowItem to the left or right at random and destroys this GameObject once
 * ThrowItem reports the end of its move.
 */
using UnityEngine;

public class BeastDropItem : MonoBehaviour
{
	public UISprite rewardIcon;
	public ThrowItem throwItem;

	public void Show()
	{
		playRewardAni ();
	}
		
	void playRewardAni()
	{
		// Range(0, 100) yields 0 to 99, so rand < 50 picks left with even odds.
		int rand = Random.Range (0, 100);
		throwItem.ResetAni (rand < 50, onRewardMoveEnd);
	}

	void onRewardMoveEnd()
	{
		Destroy (gameObject);
	}

}
