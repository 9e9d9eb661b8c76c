/*
 * Shows the bound phone number and the collected phone-fee count, and answers the exchange button.
 * RefreshPage runs on every enable and is also called by the phone-number panel after a number is
 * saved. PhoneFeeChargePanel decides from the values cached by the last refresh.
 */
using UnityEngine;

public class MonsterFeeChargePanel : MonoBehaviour
{

    public const string Name = "MonsterFeeChargePanel";

    public static MonsterFeeChargePanel instance;

    public UILabel phoneLabel;
    public UILabel chargeFee;
    public UILabel nowFee;

    private string phoneNumber = null;
    private int feeCount = 0;

	void Awake ()
	{
	    instance = this;
 
	}

    public void OnEnable()
    {
        RefreshPage();
    }
    
    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefreshPage()
    {
        phoneNumber = MonsterModelManager.instance.MonsterFeeNumber;
        feeCount = ItemManager.instance.GetItem((int)ItemID.phoneFee).Count;

        // The stored number defaults to an empty string when none was ever saved, which is how the
        // unbound state is detected.
        if (phoneNumber == "")
        {
            phoneLabel.text = "暂未绑定 ";
        }
        else
        {
            phoneLabel.text = MonsterModelManager.instance.MonsterFeeNumber;
        }
        nowFee.text = "" + feeCount;
        chargeFee.text = "0";
    }

    /// <summary>
    /// 关闭这个页面
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterFeeChargePanel.Name, false);
    }
  
    /// <summary>
    /// 绑定手机号码
    /// </summary>
    public void OpenPhoneNumberPanel()
    {
        UIManager.instance.ShowPanel(MonsterPhoneNumberPanel.Name, 0);
    }

    /// <summary>
    /// 话费兑换
    /// </summary>
    public void PhoneFeeChargePanel()
    {
        // Checks run in order: missing number first, then fewer than 100 fee units; each branch
        // only shows an alert tip.
        if (phoneNumber == "")
        {
            UIManager.instance.showAlertTip("请绑定手机号！");
        }
        else if (feeCount < 100)
        {
            UIManager.instance.showAlertTip("话费达到100即可兑换！");
        }
        else
        {
            UIManager.instance.showAlertTip("数据异常，请卸除非法软件！");
        }
    }
}
