/*
 * Floating "+count" label: ShowNum sets the text and destroys the object after ShowTime seconds,
 * and the first OnScaleEnd call plays the scale tween back toward 1.5 times size, with playBack
 * stopping later calls from replaying it.
 */
using UnityEngine;
public class ShowCoinNum : MonoBehaviour 
{
    public float    ShowTime = 1.0f;

    public UI_SpriteLabel NumLabel;
    public TweenScale tsCurve;

    private bool playBack = false;
    
    public void ShowNum(int count)
    {
      NumLabel.ShowContent("+"+count);
      playBack = false;
      Destroy(gameObject, ShowTime);
    }

    public void OnScaleEnd()
    {
        if (!playBack)
        {
            tsCurve.from = Vector3.one * 1.5f;
            tsCurve.enabled = true;
            tsCurve.PlayReverse();
            playBack = true;
        }
        
    }
}
