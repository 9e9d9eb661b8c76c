using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动期间的头像框设置界面
/// </summary>
public class UIUpdateActivityAvatarPanel : MonoBehaviour
{
    const string Name = "UpdateActivityAvatarPanel";
    public static UIUpdateActivityAvatarPanel instance;

    public List<UIAvatarButton> spLogos;

    CallBack_Void_B mResultCallback;
    UIAvatarButton mPreChoiceItem;
    void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback, int selectIndex = 0)
    {
        UIManager.instance.ShowPanel(Name);
#if UNITY_EDITOR
		if (instance == null) instance = GameObject.Find(Name).GetComponent<UIUpdateActivityAvatarPanel> ();
#endif
        instance.RefreshPage(callback, selectIndex);
    }

    void RefreshPage(CallBack_Void_B callback, int selectIndex = 0)
    {
        mResultCallback = callback;
        List<AvatarItem> _list = UIAvatarManager.GetAllAvatars();
        for (int i = _list.Count, j = 0; j < i; j++)
        {
            spLogos[j].BindData(_list[j]);
        }

        OnChoice(spLogos[selectIndex]);
    }

    /// <summary>
    /// 选择图像
    /// </summary>
    public void OnChoice(UIAvatarButton item)
    {
        if (mPreChoiceItem != null)
        {
            mPreChoiceItem.SetChoice(false);
        }
        item.SetChoice(true);
        mPreChoiceItem = item;
    }

    public void OnConfirm()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }

        var itemAvatarId = mPreChoiceItem.bindData.id;
        UIManager.instance.HidePanel(Name, false);
        UIUpdateActivityNickNamePanel.Show(itemAvatarId, mResultCallback);
    }


    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }



    public void OnClose()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Hide();
        }
    }
}
