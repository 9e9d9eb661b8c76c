using UnityEngine;

/// <summary>
/// 日志模式
/// 1,2,3 表示无尽、冒险、竞技场。
/// </summary>
public enum LogGameModel
{
    /// <summary>
    /// Values 1 to 3 match the modes listed above; 0 is the main screen.
    /// </summary>
    主界面 = 0,
    无尽模式 = 1,
    冒险模式 = 2,
    竞技场模式 = 3,

}
