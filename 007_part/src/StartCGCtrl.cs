/*
 * Waits cgTime seconds after StartCG using Invoke, then starts the game and hides the loading
 * panel.
 */
using UnityEngine;

/// <summary>
/// 开局CG：播放完毕后开始游戏
/// </summary>
public class StartCGCtrl : MonoBehaviour
{
    public float cgTime = 2f;

    public void StartCG()
    {
        Invoke("OnCGEnd", cgTime);
    }

    void OnCGEnd()
    {
        GameControl.Instance.StartGame();
        if (UIManager.instance != null)
            UIManager.instance.HidePanel("LoadGameScenePanel", false);
    }
}
