/*
 * Shows a short intro panel and then runs one callback. Show opens the panel 500 above the current
 * top panel's z and stores the callback. OnEnable plays the label tween and sound and schedules
 * OnClose after 1.8 s, which fires the callback once and hides the panel.
 */
using UnityEngine;

public class LuckyAniUI : MonoBehaviour
{
    //复用
    public delegate void LuckyCallBack_void();
    private LuckyCallBack_void callBack;
    public const string Name = "LuckyAniPanel";
    public static LuckyAniUI instance;
    public TweenPosition luckyLabelTP;                       //幸运标签的动画
    void Awake()
    {
        instance = this;
    }

    public static void Show(LuckyCallBack_void _callBack)
    {

        int z = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(Name, z + 500);
        // This needs instance to have been set by Awake. The callback is assigned after ShowPanel
        // and is read 1.8 s later in OnClose.
        instance.callBack = _callBack;
    }

    void OnEnable()
    {
        luckyLabelTP.ResetToBeginning();
        luckyLabelTP.PlayForward();
        MusicManager.instance.PlayLuckTime();
        Invoke("OnClose", 1.8f);                                  //1.8秒后自动关闭界面
    }

    private void OnClose()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        UIManager.instance.HidePanel(Name, true);
    }
}
