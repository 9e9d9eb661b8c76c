/*
 * Gives the level UI an iPhone platform check and logs each game over with ModelLevelManager's
 * current level id.
 */
using UnityEngine;

/// <summary>
/// 关卡界面需要游戏提供的功能
/// </summary>
public class LevelModelInterface
{
    public bool IsIos()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public void SendGameOverLog(bool isWin)
    {
        Debug.Log("GameOver level:" + ModelLevelManager.instance.CurLevelID + " isWin:" + isWin);
    }
}
