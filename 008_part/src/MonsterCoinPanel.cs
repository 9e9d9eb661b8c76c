/*
 * Pops up a short notice of the amount won: Show opens the panel and writes the count with the
 * unit for the current mode, and every enable schedules the panel to hide itself two seconds
 * later.
 */
using UnityEngine;

/// <summary>
/// 获得金币的提示
/// </summary>
public class MonsterCoinPanel : MonoBehaviour
{
    public const string Name = "MonsterCoinPanel";
    public static MonsterCoinPanel instance;
    public UILabel countLabel;        //获得的金币数量      

	void Awake ()
	{
        instance = this;
	}

    public static void Show(int coinCount)
    {
        // The label is reached through the static instance set in Awake, so the panel must have
        // been awakened by the time ShowPanel returns.
        UIManager.instance.ShowPanel(MonsterCoinPanel.Name, 0);
        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                instance.countLabel.text = coinCount + "元";
                break;
            case MonsterModelType.钻石赛:
                instance.countLabel.text = coinCount + "钻";
                break;
        }
    }
    void OnEnable()
    {
        Invoke("OnClose",2); 
    }
    void OnClose()
    { 
        UIManager.instance.HidePanel(Name, false);
    }
}
