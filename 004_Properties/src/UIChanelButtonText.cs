/*
 * When enabled, sets the attached UILabel to specialText if the current channel ID is in the
 * configured list, otherwise to normalText.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIChanelButtonText : MonoBehaviour
{
    public ChannelText mChannelText;

    private UILabel _mLabel;

    /// <summary>
    /// Lazy getter, so the label is found on first use even if OnEnable runs before any other
    /// setup.
    /// </summary>
    private UILabel mLabel
    {
        get
        {
            if (_mLabel == null)
            {
                _mLabel = GetComponent<UILabel>();
            }

            return _mLabel;
        }
    }

    /// <summary>
    /// Runs on every enable, so the text follows the channel ID current at that moment.
    /// </summary>
    private void OnEnable()
    {
        
        string primaryIdStr = GameDataManager.getValstr(G_DataType.CHANEL, false);
        if (mChannelText.chanelIds.Contains(primaryIdStr))
        {
            mLabel.text = mChannelText.specialText;
        }
        else
        {
            mLabel.text = mChannelText.normalText;
        }

    }
}

[Serializable]
public class ChannelText
{
    public List<string> chanelIds;

    public string specialText;
    public string normalText;
    
}
