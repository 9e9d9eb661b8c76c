/*
 * Builds a generated ranking list each time the panel is enabled and scrolls it in two-row steps.
 * OnEnable puts the drag panel, its clip offset and the spring target back at zero, then
 * RefreshPage destroys the previous rows and instantiates rankCount new ones with random names and
 * avatars. The scroll methods only move the SpringPanel target cached in Awake and enable it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 话费排名
/// </summary>
public class MonsterFeeRankPanel : MonoBehaviour
{

    /// <summary>
    /// This string, not the class name, is the key used to show and hide the panel.
    /// </summary>
    public const string Name = "MonsterModelFeeRankPanel";


    //拖动的载体
    public Transform DragPanel;
    //存放Item的地方
    public UIGrid grid;
    public UILabel title; // 头 的提示
    //控制pane
    private UIPanel panel;
    //控制拖动的方向  
    private SpringPanel sPane;
    //排行
    public int rankCount = 20;        //排行总数
    public int startFee = 5600;       //基础金额数
    public int gap = 20;              //额外增加数
    DateTime startTime = new DateTime(2015,8,1);     //开始时间
    GameObject[] rankItemList = null;

    void Awake()
    {
        sPane = DragPanel.GetComponent<SpringPanel>();
        panel = DragPanel.GetComponent<UIPanel>();
    }
    void OnEnable()
    {
        DragPanel.transform.localPosition = Vector3.zero;
        DragPanel.transform.GetComponent<UIPanel>().clipOffset = Vector3.zero;
        DragPanel.GetComponent<SpringPanel>().target = Vector3.zero;
        RefreshPage();
    }

    private void RefreshPage()
    {
        if (rankItemList != null)
            foreach (GameObject old in rankItemList)
                if (old != null) GameObject.Destroy(old);
        // The array keeps the created rows so the next refresh can destroy them; ScrollUp also
        // uses its length as the row count.
        rankItemList = new GameObject[rankCount];
        var rankItems = new List<ActivityRankItem>();
        DateTime now = System.DateTime.Now;
        GameObject itemResource = Resources.Load("UI/Item/MonsterFeeRankItem", typeof(GameObject)) as GameObject;
        for (int index = 0; index < rankCount; index++)
        {
            ActivityRankItem item = new ActivityRankItem();
            item.isMine = false;
            item.nickName = ElectricManager.instance.GetRandomName();
            item.rank = index + 1;
            // Integer Random.Range excludes the upper bound, so avatar ids run from 1 to 8.
            item.avatarId = UnityEngine.Random.Range(1, 9);
            // Example with rankCount 20 and 100 days since startTime: index 0 gives 5600 + 20 ×
            // 100 + a random 0 to 19, so 7600 to 7619, while index 19 gives 5600 + 100 + 0 = 5700.
            item.score = startFee + (rankCount - index) * (now - startTime).Days + UnityEngine.Random.Range(0, rankCount - index);
            GameObject go = GameObject.Instantiate(itemResource) as GameObject;
            rankItemList[index] = go;             //传过那
            go.name = "item" + index;
            go.SetActive(true);
            go.transform.parent = this.grid.transform;
            go.transform.localScale = Vector3.one;
            UIActivityRankItem itemCtrl = go.GetComponent<UIActivityRankItem>();
            itemCtrl.BindData(item);
        }
        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                title.text = "话费排名";
                break;
            case MonsterModelType.钻石赛:
                title.text = "钻石排名";
                break;
        }
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterFeeRankPanel.Name, false);
    }

    //列表往下滚动
    public void ScorllDown()
    {
        // Steps two cell heights back and clamps at y = 0, the position set in OnEnable; enabling
        // the SpringPanel animates toward the new target.
        Vector3 target = sPane.target - new Vector3(0, grid.cellHeight * 2, 0);
        if (target.y < 0)
        {
            target.y = 0;
        }
        sPane.target = target;
        sPane.enabled = true;
    }

    //列表往上滚动
    public void ScrollUp() 
    {
        Vector3 target = sPane.target + new Vector3(0, grid.cellHeight * 2, 0);
        // The limit is the full list height minus the visible clip height: with cellHeight 100, 20
        // rows and a 500-high clip it is 1500.
        int maxHeight = (int)(grid.cellHeight * rankItemList.Length - panel.finalClipRegion.w);
        if (target.y > maxHeight)
        {
            target.y = maxHeight;
        }
        sPane.target = target;
        sPane.enabled = true;
    }
}
