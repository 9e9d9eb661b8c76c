/*
 * Parses one page display record from an underscore-separated string: "3_5_50_1" gives pageId 3,
 * showCount 5, showPercentage 50 and pageType 1. A wrong part count is logged, and parsing still
 * runs.
 */
using UnityEngine;

public class PushShowPage
{
    public int pageId;
    public int showCount;
    public int showPercentage;
    public int pageType;

    public PushShowPage(string pushdata)
    {
        string[] pushstrData = pushdata.Split('_');

        if (pushstrData.Length != 4)
        {
            Debug.LogError("显示页面数据格式错误");
        }

        pageId = int.Parse(pushstrData[0]);
        showCount = int.Parse(pushstrData[1]);
        showPercentage = int.Parse(pushstrData[2]);
        pageType = int.Parse(pushstrData[3]);

    }
}
