/*
 * Redemption code entry panel. The field is cleared on every enable, and OnSure passes a non-empty
 * code to the SDK and closes, or shows an alert when the field is empty.
 */
using QuavoVia;
using UnityEngine;

public class InputCodeUI : MonoBehaviour
{
    public UILabel inputText;
	void OnEnable () {
        inputText.text = "";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnSure()
    {       
        Debug.Log(inputText.text);
        if (inputText.text != null && inputText.text.Length > 0) {
          string keys=  inputText.text;
          AldeniaManager.instance.aldeniaSDK.getCDKeyData(keys);
          OnClose();
        }
        else
        {
            UIManager.instance.showAlertTip("请输入兑换码！");
        }
    }


    public void OnClose()
    {
        UIManager.instance.HidePanel("InputCodeView");
    }
}
