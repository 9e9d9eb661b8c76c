/*
 * Shows one shake gift's icon and count. The item is credited as soon as Show runs, and the
 * callback reports true on confirm or false on a plain close.
 */
using UnityEngine;
public class UIShowGiftPanel : MonoBehaviour {

	const string Name = "UIShowGiftPanel";
	static UIShowGiftPanel instance;

	public UISprite GiftIcon;
	public UILabel GiftCount;
	public UILabel TIps;

	ShakeGiftConfig rewardConfig;
	CallBack_Void_B showCallback;
	void Awake()  //Unity 生命周期
	{
		instance = this;
	}

	public static void Show(ShakeGiftConfig config,CallBack_Void_B callback=null,int depth=0)
	{
		UIManager.instance.ShowPanel(Name,depth);
		instance.showCallback = callback;
		instance.flag = false;
		instance.rewardConfig = config;
		ItemManager.instance.AddItem (config.GiftItemId, config.GiftCount);
		instance.initePage ();

	}

	public static void Hide()
	{
		UIManager.instance.HidePanel(Name);
	}

	void initePage(){
		MusicManager.instance.PlayOpenCard ();

        
        GiftIcon.spriteName = rewardConfig.GiftIcon;
        UI_TransformExtension.SetMaxScale(GiftIcon, 110);
        GiftCount.text = "×"+rewardConfig.GiftCount;
	}

	/// <summary>
	/// OnConfirm sets this so the OnClose it calls does not fire the callback a second time with
	/// false.
	/// </summary>
	bool flag = false;

	public void OnConfirm(){
		flag = true;
		if (showCallback != null) {
			showCallback (true);
		}
		OnClose ();
	}

	public void OnClose(){

		if (!flag) {
			if (showCallback != null) {
				showCallback (false);
			}
		}
        UIManager.instance.HidePanel(Name);
    }
}
