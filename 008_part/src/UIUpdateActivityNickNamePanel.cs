using UnityEngine;

/// <summary>
/// 活动中的设置昵称界面
/// </summary>
public class UIUpdateActivityNickNamePanel : MonoBehaviour
{
    const string Name = "UpdateActivityNickNamePanel";
    static UIUpdateActivityNickNamePanel instance;

    public UILabel labNickname;
    public UISprite spAvatar;

    int selectAvatarIndex;
    CallBack_Void_B mResultCallback;

    // Use this for initialization
    void Awake()
    {
        instance = this;

        labNickname.text = AldeniaManager.instance.aldeniaSDK.getNickName();
    }

    public static void Show(int selectAvatarIndex, CallBack_Void_B callback)
    {
        UIManager.instance.ShowPanel(Name);

#if UNITY_EDITOR
        if (instance == null) instance = GameObject.Find(Name).GetComponent<UIUpdateActivityNickNamePanel>();
#endif
        instance.RefreshPage(selectAvatarIndex, callback);
    }

    void RefreshPage(int selectAvatarIndex, CallBack_Void_B callback)
    {
        this.selectAvatarIndex = selectAvatarIndex;
        mResultCallback = callback;
        spAvatar.spriteName = UIAvatarManager.GetAvatar(selectAvatarIndex).spriteName;
        spAvatar.MakePixelPerfect();
    }

    public void ChooseAvatar()
    {
        UIUpdateActivityAvatarPanel.Show(mResultCallback, selectAvatarIndex - 1);
        UIManager.instance.HidePanel(Name, false);
    }


    public void OnConfirm()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
        }
        else
        {
            string nickName = labNickname.text;
            if (string.IsNullOrEmpty(nickName))
            {
                UIManager.instance.showAlertTip("请输入正确的昵称");
            }
            else if (nickName.Length > 10)
            {
                UIManager.instance.showAlertTip("昵称过长");
            }
            else
            {
                AldeniaManager.instance.aldeniaSDK.UpdateNickName(nickName, "", (bool result) =>
                {
                    if (result)
                    {
                        LTUIInterface.instance.SetNickName = nickName;

                        UIActivityManager.Instance.HasUpdateUserInfo = true;
                        UIActivityManager.Instance.Avatarid = selectAvatarIndex;
                        if (UIActivityManager.Instance.GetSelfRankData() != null)
                        {
                            UIActivityManager.Instance.GetSelfRankData().avatarId = selectAvatarIndex;
                            UIActivityManager.Instance.GetSelfRankData().nickName = nickName;
                        }
                        UIManager.instance.HidePanel(Name, true);
                        UIUpdateActivityAvatarPanel.Hide();

                        if (mResultCallback != null)
                        {
                            mResultCallback(true);
                        }
                    }
                });
            }
        }
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnClose()
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Hide();
        }
    }
}
