// Stand-in for the analytics/log-upload SDK (LogSender, the component on the Aldenia object, and DevieceLogManager): each log writes one Debug.Log line, nothing is uploaded.
using System.Collections.Generic;
using UnityEngine;

public class LogSender : MonoBehaviour
{
    public static void SaveIntentPayInfo(PayReason reason, int itemId, int count, int param, PayPos pos, string extra = "")
    {
        Debug.Log("LogSender: pay intent " + reason + " item " + itemId + " count " + count + " param " + param + " pos " + pos + " " + extra);
    }

    public void Initialize()
    {
        Debug.Log("LogSender: initialized");
    }

    public void SendPageLog(bool isEnter, string page, string button, string info)
    {
        Debug.Log("LogSender: page " + page + " / " + button + " " + info);
    }

    public void SendStartGameLog()
    {
        Debug.Log("LogSender: start game");
    }

    public void SendTmpLog(int id, int value, int param, string info)
    {
        Debug.Log("LogSender: tmp " + id + " " + value + " " + param + " " + info);
    }

    public void sendConsumeLog(int count, int itemId, int param = -1)
    {
        Debug.Log("LogSender: consume " + count + " of item " + itemId + " " + param);
    }

    public void sendPlayLog(bool isMonsterModel = false)
    {
        Debug.Log("LogSender: play " + isMonsterModel);
    }

    public void SendCollectInfo(Item item, int from)
    {
        Debug.Log("LogSender: collect item " + item.itemId + " x" + item.Count + " from " + from);
    }

    public void SendCollectInfo(List<Item> items, int from)
    {
        Debug.Log("LogSender: collect " + items.Count + " items from " + from);
    }
}

public class DevieceLogManager
{
    static DevieceLogManager mInstance;
    public static DevieceLogManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new DevieceLogManager();
            }
            return mInstance;
        }
    }

    public void sendStepLog(int step) { Debug.Log("DevieceLogManager: step " + step); }
    public void SendEnterGameStep() { Debug.Log("DevieceLogManager: enter game"); }
    public void SendLoadingStart() { Debug.Log("DevieceLogManager: loading start"); }
    public void SendLoadingFinish() { Debug.Log("DevieceLogManager: loading finish"); }
    public void SendFinish() { Debug.Log("DevieceLogManager: finish"); }
    public void SendStartGameStep() { Debug.Log("DevieceLogManager: start game"); }
}
