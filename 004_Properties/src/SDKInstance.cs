/*
 * Defines the channel SDK interface as a base class of virtual methods, with one subclass per
 * channel. The base supplies defaults: Init takes a Java class from AldeniaManager's SDK,
 * SubmitScore forwards to addRankData and ShowRank opens a UI panel. ExitGame flushes logs before
 * handing exit to the payment SDK, and the ad methods return false. Most subclasses replace Init
 * with their own AndroidJavaClass, several passing the current Activity, and guard their later
 * Java calls on mJavaClass being set. SDKManager runs Init only on Android.
 */
using UnityEngine;
	/// <summary>
	/// SDK接口类
	/// </summary>
	public class SDKInstance
{
		#region 变量
		/// <summary>
		/// Stays null until Init or the mJavaClass setter assigns it, and the subclasses' null
		/// checks rely on that.
		/// </summary>
		protected AndroidJavaClass _mJavaClass;

		#endregion
		#region 属性
		public AndroidJavaClass mJavaClass {
				get { return _mJavaClass;}
				set {  this._mJavaClass = value; }
		}

		#endregion

		#region 接口

		/// <summary>
		/// sdk初始化
		/// </summary>
		public virtual void Init ()
		{
				// Subclasses that don't override Init use this as-is, taking the Java class from
				// AldeniaManager's SDK object.
				_mJavaClass = AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass ();
		}
		/// <summary>
		/// Pay the specified cash, number, props and source.
		/// cash:真是现金(分为单位)
		/// </summary>
		/// <param name="cash">Cash.</param>
		/// <param name="number">Number.</param>
		/// <param name="props">Props.</param>
		/// <param name="source">Source.</param>
		public virtual void pay (int cash, int number, string props, int source = 1)
		{
				//no imp
		}

		public virtual void buy (string name, int number, string coinType, int coin)
		{
				//没实现
		}
		/// <summary>
		/// Login this instance.
		/// </summary>
		public virtual void Login ()
		{
				
		}

		/// <summary>
		/// SwitchAccount this instance
		/// </summary>
		public virtual void SwitchAccount ()
		{
				
		}

		/// <summary>
		/// ShowChargePage this instance.
		/// </summary>
		public virtual void ShowChargePage ()
		{
				
		}

		/// <summary>
		/// ShowRank this instance.
		/// </summary>
		public virtual bool ShowRank (string defaultPanelName="RankUI")
		{
			if(AldeniaManager.instance.mUIInf!=null){
				// Opens the named panel only when a UI interface is registered, and returns false
				// either way; the one override here returns true when it asks the SDK to show its
				// own board.
				AldeniaManager.instance.mUIInf.ShowPanel(defaultPanelName);
			}
				
			return false;
		}

		/// <summary>
		/// SubmitScore the specified score.
		/// </summary>
		/// <param name="score">Score.</param>
		public virtual void SubmitScore (int score)
		{
				// RankManager reaches this through SDKManager's chosen instance; by default the
				// score goes to AldeniaManager's SDK rank data.
				AldeniaManager.instance.aldeniaSDK.addRankData(score); 
		}

		/// <summary>
		/// ExitGame this instance.
		/// </summary>
		public virtual void ExitGame ()
		{
				if (LogPageManager.Instance != null) {
						// Flushes pending log pages first, so the flush runs before exit is handed
						// to the payment SDK.
						LogPageManager.Instance.Flush ();
				}
				PaymentManager.instance.paymentSdk.exitGame ();
		}
		/// <summary>
		/// SDK一启动就关闭Banner
		/// </summary>
		/// <returns><c>true</c>, if init banner was shown, <c>false</c> otherwise.</returns>
		/// <param name="show">If set to <c>true</c> show.</param>
		public virtual bool ShowInitBanner (bool show)
		{
				return false;
		}

		#region 广告接口
		/// <summary>
		/// Shows the popup ad.
		/// </summary>
		/// <returns><c>true</c>, if popup ad was shown, <c>false</c> otherwise.</returns>
		public virtual bool ShowAD ()
		{
				return false;
		}
		//iOS没有，仅android
		public virtual void OnGamePause ()
		{
				
		}
		//是否显示banner广告
		public virtual bool ShowBannerAd (bool isShow)
		{
				return false;
		}
		//是否显示插屏广告
		public virtual bool ShowInterstitialAd (bool isShow)
		{
				return false;
		}
		#endregion
		#endregion
}


/// <summary>
/// 各SDK的子类
/// 除PC端一律通过该类调用自有SDK的方法
/// </summary>
public class AnZhiSDKInstance : SDKInstance
{
    public override void Init()
    {
				mJavaClass = new AndroidJavaClass ("com.dorteza.anzhisdk.AnZhiSDK");
				// Reads the current Activity from UnityPlayer's static currentActivity and passes
				// it to the Java init; the using blocks release both JNI references after the
				// call.
				using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {
								mJavaClass.CallStatic ("init", obj);
						}
				}
		
    }

	public override void Login()
	{
		// Without a prior Init, as off Android, mJavaClass is null and Login does nothing.
		if(mJavaClass!=null){
			mJavaClass.CallStatic("login");
		}
	}
		
}
public class BaiduSDKInstance : SDKInstance
{
    public override void Init()
    {
				mJavaClass = new AndroidJavaClass ("com.dorteza.baidusdk.api.BaiDuSDKAPI");
				using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {
								// Same Activity hand-off as the other subclasses, plus
								// AldeniaManager's landscape flag.
								mJavaClass.CallStatic ("init", obj, AldeniaManager.instance.isLandscape);
						}
				}
    }

		public override void OnGamePause ()
		{
				if (mJavaClass != null) {
						mJavaClass.CallStatic ("gamePause");
				}
		}
}

public class LeTVSDKInstance : SDKInstance
{
	public override void Init()
	{
		// Only binds the Java class; no Activity is passed at init.
		mJavaClass = new AndroidJavaClass ("com.dorteza.leshisdk.api.LeShiSDKAPI");
	}

	public override void Login ()
	{
		if(mJavaClass!=null){
			mJavaClass.CallStatic("leShiLogin");
		}
	}
	public override void SwitchAccount ()
	{
		if(mJavaClass!=null){
			mJavaClass.CallStatic("leShiSwitchUser");
		}
	}
}
public class MISDKInstance : SDKInstance
{
	public override void Init ()
	{
		mJavaClass = new AndroidJavaClass ("com.dorteza.sdkmi.api.SDKMiAPI");
		using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {
				Debug.Log ("Init MI SDK call method Start");
				mJavaClass.CallStatic ("initMiSDK", obj);
				Debug.Log ("Init MI SDK call method End");
			}
		}
	}

}

public class MomoSDKInstance : SDKInstance{

	public override void Init()
	{
		mJavaClass = new AndroidJavaClass ("com.dorteza.momosdk.api.MomoSdkApi");
	}
	public override void Login ()
		{
				if (mJavaClass != null) {
						mJavaClass.CallStatic ("momoLogin");
				}
		}
}

public class PPSSDKInstance : SDKInstance
{
	public override void Login ()
	{
		if (mJavaClass != null) {
			string statisticalStr="";
			Debug.Log("statisticalStr: " + statisticalStr); 
			// Doesn't call mJavaClass itself: the null check only gates this call, and because
			// this class keeps the base Init, mJavaClass comes from AldeniaManager's SDK. It opens
			// the old rank view with an empty first argument and "role".
			AldeniaManager.instance.aldeniaSDK.openOldRank("","role");
		}
	}
}

public class QihooSDKInstance : SDKInstance
{

		/// <summary>
		/// Init QihooSDK
		/// </summary>
		public override void Init ()
		{
				// Off Android nothing is bound, so Login and ShowChargePage skip their Java calls.
				if (Application.platform == RuntimePlatform.Android) {
						Debug.Log ("Init QihooSDK");
						mJavaClass = new AndroidJavaClass ("com.dorteza.sdk360.api.SDK360API");
						Debug.Log ("mJavaClass:" + mJavaClass);
						using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {
										Debug.Log ("Init QihooSDK Start");
										mJavaClass.CallStatic ("init", obj);
										Debug.Log ("Init QihooSDK End");
								}
						}
				}
		}

		/// <summary>
		/// Login this instance.
		/// </summary>
		public override void Login ()
		{
				if (mJavaClass != null) {
						mJavaClass.CallStatic ("isLandScapeLogin", AldeniaManager.instance.isLandscape);
						
				}
		}

		/// <summary>
		/// ShowChargePage this instance.
		/// </summary>
		public override void ShowChargePage ()
		{
				// The base implementation is empty, so only the Java call below has an effect.
				base.ShowChargePage ();
				if (mJavaClass != null) {
						mJavaClass.CallStatic ("showChargePage", AldeniaManager.instance.isLandscape);
						
				}
		}

}

public class QQSDKInstance : SDKInstance
{

		/// <summary>
		/// Init QQSDK
		/// </summary>
		public override void Init ()
		{
				initQQSDK ();
		}

		private void initQQSDK ()
		{
				
				Debug.Log ("Init QQ SDK Start");
				// Binds the Java class only; no init call and no Activity are made here.
				mJavaClass = new AndroidJavaClass ("com.dorteza.gdtsdk.GdtSdkApi");
				Debug.Log ("Init QQ SDK mJavaClass == " + mJavaClass);

		}

		public override bool ShowInitBanner (bool show)
		{
				return false;
		}
		/// <summary>
		/// SDK中进入游戏要求显示广告（插屏）
		/// </summary>
		/// <returns><c>true</c>, if ad was shown, <c>false</c> otherwise.</returns>
		public override bool ShowAD ()
		{
				return false;
		}
		/// <summary>
		/// Androrid平台必要的方法
		/// </summary>
		public override void OnGamePause ()
		{
		}

		public override void Login ()
		{
				// Creates a separate Java class on every call instead of using mJavaClass, and
				// passes the current Activity to getAward.
				AndroidJavaClass qqClass = new AndroidJavaClass ("com.dorteza.xiongdakuaipao.api.TencentApi");
				if (qqClass != null) {
						using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {			
										qqClass.CallStatic ("getAward", obj);
								}
						}
				}
		}

		public override bool ShowBannerAd (bool isShow)
		{
				return false;
		}

		public override bool ShowInterstitialAd (bool isShow)
		{
				return false;
		}
}
public class WandoujiaSDKInstance : SDKInstance
{
		/// <summary>
		/// Lazy-init flag: this class keeps the base Init, so ShowRank and SubmitScore call initSDK
		/// on first use, which replaces mJavaClass.
		/// </summary>
		bool isInit = false;

		public void initSDK ()
		{
				// Set before the platform check, so off Android initSDK runs only once and
				// mJavaClass stays null; the later calls are guarded by the same platform check.
				isInit = true;
				mJavaClass = null;

				if (Application.platform == RuntimePlatform.Android) {
						mJavaClass = new AndroidJavaClass ("com.wdj.sdk.API");
						Debug.Log ("mJavaClass:" + mJavaClass);
						using (AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
								using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject> ("currentActivity")) {
										mJavaClass.CallStatic ("init", obj);
								}
						}
				}
		}
		/// <summary>
		/// ShowRank this instance.
		/// 豌豆荚排行榜
		/// 向豌豆荚请求显示排行榜
		/// </summary>
		public override bool ShowRank (string defaultPanelName="")
		{
				if (!isInit)
						initSDK ();
				if (Application.platform == RuntimePlatform.Android) {
						Debug.Log ("ShowRankBySDK.");
						mJavaClass.CallStatic ("ShowRank");
								
						// Returns true only on Android, after requesting the SDK's own rank
						// screen; elsewhere it returns false without the base panel fallback.
						return true;
				}
				return false;
		}
		/// <summary>
		/// SubmitScore the specified score.
		/// 玩家死亡之后，提交玩家分数
		/// </summary>
		/// <param name="score">Score.</param>
		public override void SubmitScore (int score)
		{
				if (!isInit)
						initSDK ();
				if (Application.platform == RuntimePlatform.Android) {
						// The Java method receives the score as a float, e.g. 1200 is passed as
						// 1200.0f.
						mJavaClass.CallStatic ("Submit", score * 1.0f);
				}
		}
}
