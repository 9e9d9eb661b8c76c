/*
 * Sets itself as the shared instance and, once the payment manager is initialized, starts the SDK
 * and log sender on a game object kept across scene loads, using a do-nothing UI interface by
 * default.
 */
using UnityEngine;

[RequireComponent (typeof (AldeniaSDK), typeof (LogSender))]
public class AldeniaManager : MonoBehaviour
{
	public AldeniaSDK aldeniaSDK;
	public static AldeniaManager instance;
	public LogSender logSender;
	public UIInf mUIInf;

    /// <summary>
    /// 是否是横屏
    /// </summary>
    internal bool isLandscape
    {
        get
        {
            return Screen.width > Screen.height;
        }
    }

	void Awake ()
	{
		instance = this;
		if (PaymentManager.isInited) {
			loadPayLoadResult();
		}else {
			PaymentManager.onResult=new OnLoadResult(loadPayLoadResult);
		}
	}

    void loadPayLoadResult() {
		InitAldeniaManager(new EmptyGameDataInf());
	}

	public void InitAldeniaManager (UIInf inf)
	{
		// Keeps an interface already registered through RegisterUIInf instead of replacing it with
		// the default.
		if (mUIInf == null) {
			mUIInf = inf;
		}

		DontDestroyOnLoad (gameObject);
        logSender = GetComponent<LogSender> ();
        aldeniaSDK = GetComponent<AldeniaSDK> ();
		aldeniaSDK.initSDK ();
        
        logSender.Initialize ();
	}

	public void RegisterUIInf (UIInf inf)
	{
		mUIInf = inf;
	}
}
