/*
 * Fades the UIWidget alpha by startSpeed per second between 0 and 1. reset sets the starting end,
 * startIntro begins the fade, and Update stops or restarts it at the far end.
 */
using UnityEngine;

/// <summary>
/// 按每秒startSpeed的alpha渐变本对象的控件（负值为淡出）
/// </summary>
public class LTAlphaAnima : MonoBehaviour
{
    public float startSpeed = 1f;
    bool playing;
    bool loop;

    public void reset()
    {
        playing = false;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            // Fading out starts fully visible, and fading in starts invisible.
            widget.alpha = startSpeed < 0 ? 1f : 0f;
        }
    }

    public void startIntro(bool loop)
    {
        this.loop = loop;
        playing = true;
    }

    void Update()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (!playing || widget == null)
        {
            return;
        }
        float alpha = widget.alpha + startSpeed * Time.deltaTime;
        widget.alpha = Mathf.Clamp01(alpha);
        // The unclamped sum decides when an end is reached. When looping, reset clears playing, so
        // playing is set again right after.
        if (alpha <= 0f || alpha >= 1f)
        {
            if (loop)
            {
                reset();
                playing = true;
            }
            else
            {
                playing = false;
            }
        }
    }
}
