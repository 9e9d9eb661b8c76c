/*
 * Lazily created singleton that loads the task list, replaces each task's configured package items
 * with clones from ItemManager, and restores each completion flag from saved data. CurLevelId
 * picks the first incomplete task in list order. BuyTask checks completion and the unlocked level,
 * then pays; only a successful payment grants the items, saves completion and dispatches a
 * UITaskChangeEvent.
 */
using System.Collections.Generic;

/// <summary>
/// 任务管理器：第n个任务在解锁第n关后可以领取
/// </summary>
public class UITaskManager
{
    private static UITaskManager _instance;

    public static UITaskManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UITaskManager();
            }
            return _instance;
        }
    }

    private const string CfgName = "UITaskConfig";
    private const string CompleteKey = "UITaskComplete";
    //任务礼包的物品ID
    private const int TaskGiftItemId = 1004;

    List<UITaskMessage> tasks = new List<UITaskMessage>();

    public void Initialize()
    {
        FileUtil.loadConfig(CfgName, ref tasks, OnCfgUpdate, false);
        foreach (UITaskMessage task in tasks)
        {
            List<Item> packages = new List<Item>();
            foreach (Item item in task.packages)
            {
                packages.Add(ItemManager.instance.CloneItem(item.itemId, item.Count));
            }
            task.packages = packages;
            // Saved under "UITaskComplete" plus the id, e.g. "UITaskComplete3"; only the value 1
            // counts as complete.
            task.isComplete = PlayerUtils.GetInt(CompleteKey + task.taskId, 0) == 1;
        }
    }

    void OnCfgUpdate(string cfgName)
    {
        if (cfgName == CfgName)
        {
            Initialize();
        }
    }

    /// <summary>
    /// 当前要领取的任务，对应的关卡
    /// </summary>
    public int CurLevelId
    {
        get
        {
            foreach (UITaskMessage task in tasks)
            {
                if (!task.isComplete)
                {
                    return task.taskId;
                }
            }
            // With all tasks done, e.g. 5 tasks, this returns 6, which matches no task, so
            // GetTaskMessageById(-1) then returns null.
            return tasks.Count + 1;
        }
    }

    public UITaskMessage GetTaskMessageById(int taskId)
    {
        //-1：任务列表第一次显示时发出，指当前要领取的任务
        if (taskId == -1) taskId = CurLevelId;
        foreach (UITaskMessage task in tasks)
        {
            if (task.taskId == taskId)
            {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// 领取或购买任务礼包
    /// </summary>
    public void BuyTask(int taskId)
    {
        // taskId must match a task; GetTaskMessageById returns null otherwise.
        UITaskMessage task = GetTaskMessageById(taskId);
        if (task.isComplete)
        {
            return;
        }
        //解锁第n关后才能领取第n个任务
        if (taskId > ModelLevelManager.instance.lastLevelIndex())
        {
            UIManager.instance.showAlertTip("解锁第" + taskId + "关后可以领取");
            return;
        }
        PayTools.BuyItem(TaskGiftItemId, task.priceId, 1, PayPos.SJ_UI, delegate(bool result)
        {
            if (result)
            {
                PayTools.AddItems(task.packages);
                // The flag is set in memory and saved before the event fires, so listeners already
                // see the task as complete.
                task.isComplete = true;
                PlayerUtils.Save(CompleteKey + taskId, 1);
                GameEventDispatcher.dispatcherEvent(this, new UITaskChangeEvent(taskId));
            }
        });
    }
}
