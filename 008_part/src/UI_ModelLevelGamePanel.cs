using UnityEngine;

// The HUD of a level-mode run (panel ModelLevelGamePanel): the level's target and progress.
public class UI_ModelLevelGamePanel : MonoBehaviour
{
    public static UI_ModelLevelGamePanel instance;
    public UILabel progressLabel;

    void Awake()
    {
        instance = this;
    }

    public void ResetValue()
    {
        progressLabel.text = "";
    }
}
