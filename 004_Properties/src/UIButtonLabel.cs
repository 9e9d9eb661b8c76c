/*
 * Shows one of two texts on the attached UILabel: strLegal when SDKUIController.isLegalButton()
 * returns true, otherwise strObvious. Awake caches the label and applies the current fields, and
 * BindData replaces them and reapplies.
 */
using System;
using UnityEngine;

public class UIButtonLabel : MonoBehaviour
{
    UILabel label;
    UIButtonLabelMssage message;
    public int widgetId;

    public string strLegal;
    public string strObvious;


    private void Awake()
    {
        // The label must be fetched before Validate, which writes to it.
        label = GetComponent<UILabel>();
        Validate();
    }

    private UIButtonLabelMssage getMessage()
    {
        return null;
    }

    /// <summary>
    /// 文本显示代码调用
    /// </summary>
    /// <param name="strLegal">正常模式</param>
    /// <param name="strObvious">审核模式</param>
    public void BindData(string strLegal,string strObvious)
    {
        this.strLegal = strLegal;
        this.strObvious = strObvious;
        Validate();
    }

    /// <summary>
    /// Re-evaluates the mode on each call, so calling it again picks up a change in isLegalButton.
    /// </summary>
    public void Validate()
    {
        if(SDKUIController.isLegalButton())
        {
            label.text =  strLegal;
        }
        else
        {
            label.text = strObvious;
        }
    }
}

/// <summary>
/// Serializable pair of texts for both display modes, identified by an integer id.
/// </summary>
[Serializable]
public class UIButtonLabelMssage
{
    public int id;
    public string messageLegal;
    public string messageObvious;
}
