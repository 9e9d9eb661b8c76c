/*
 * Displays one reward: sets its sprite and "×count" label, restarts the scale and position tweens,
 * and keeps the callback until OnTpEnd runs it; OnTsEnd does nothing.
 */
using UnityEngine;

public class IconRewardItem : MonoBehaviour
{
    public float ShowTime = 1f;

    public UISprite Icon;
    public UILabel CountLbl;
    public Vector3 FromScale;
    public Vector3 ShowScale;
    public Vector3 HideScale;
    public TweenScale TsCurve;
    public TweenPosition TpCurve;

    private CallBack_Void AniEndCallback;

    private bool iconAniEnd = false;


    public void Show(Item rewardInfo , CallBack_Void callback = null)
    {
        AniEndCallback = callback;
        Icon.spriteName = rewardInfo.spriteName;

		// The icon size cap is 140, raised to 180 for item ids 1040 through 1044 inclusive, so id
		// 1042 gets 180.
		int maxScale = 140;
        if(rewardInfo.itemId >= 1040 && rewardInfo.itemId <= 1044)
        {
            maxScale = 180;
        }
		Icon.SetMaxScale(maxScale);

        CountLbl.text = "×" + rewardInfo.Count;

        TsCurve.ResetToBeginning();
        TsCurve.PlayForward();
        TpCurve.ResetToBeginning();
        TpCurve.PlayForward();
    }

    public void OnTsEnd()
    {

    }

    public void OnTpEnd()
    {
        if (AniEndCallback != null) AniEndCallback();
    }
}
