/*
 * Checks the typed phone number and saves it: empty input, a first character other than '1', a
 * length other than 11 or any non-digit is rejected with an alert, and a valid number is stored
 * through MonsterModelManager before the charge panel is refreshed and this panel closes.
 */
using UnityEngine;

/// <summary>
/// 设置绑定手机号的界面
/// </summary>
public class MonsterPhoneNumberPanel : MonoBehaviour
{
    public const string Name = "MonsterPhoneNumberPanel";
    public UIInput phoneNumber;

    /// <summary>
    /// 手机号确定那
    /// </summary>
    public void OnConfirm()
    {     
        string numberCount = phoneNumber.value;
        if (numberCount == null || numberCount == "")
        {
            UIManager.instance.showAlertTip("手机号不能为空");
            return;
        }
        char[] charCount = numberCount.ToCharArray();//将手机号分解为数组

        // Reading the first character is only reached after the empty check above, so the array
        // has at least one element.
        if(charCount[0] != '1')//首位数字不为1 则非法
        {
            UIManager.instance.showAlertTip("手机号码格式不对");
            return;
        }
        if(charCount.Length != 11)//手机号码不为11位 非法
        {
            UIManager.instance.showAlertTip("手机号码格式不对");
            return;
        }
        for (int i = 0; i < charCount.Length; i++)
	    {
            char num = charCount[i];
            if (num < '0' || num > '9')
            {
                UIManager.instance.showAlertTip("手机号码格式不对");
                return;
            }
	    }

        MonsterModelManager.instance.MonsterFeeNumber = phoneNumber.value;
        // Uses the charge panel's static instance, set in that panel's Awake, so it must have been
        // created first.
        MonsterFeeChargePanel.instance.RefreshPage();
        OnClose();
    }

    /// <summary>
    /// 关闭这个界面
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterPhoneNumberPanel.Name, false);
    }
    
}
