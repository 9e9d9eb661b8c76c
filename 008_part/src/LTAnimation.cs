using UnityEngine;

// Plays the intro animation of this object.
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
