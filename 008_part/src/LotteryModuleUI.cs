using UnityEngine;

// The lucky wheel's panel.
public class LotteryModuleUI : MonoBehaviour
{
    public const string Name = "LotteryModulePanel";
    public static LotteryModuleUI instance;

    void Awake()
    {
        instance = this;
    }
}
