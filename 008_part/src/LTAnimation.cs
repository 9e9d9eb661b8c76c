/*
 * Activates the object, then plays the default clip of its Animation if one exists.
 */
using UnityEngine;

/// <summary>
/// 播放本对象的入场动画
/// </summary>
public class LTAnimation : MonoBehaviour
{
    public void startIntro()
    {
        gameObject.SetActive(true);
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }
    }
}
