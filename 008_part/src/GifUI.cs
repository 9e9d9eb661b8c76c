/*
 * Hides the GifPanel through UIManager when its close handler runs.
 */
using UnityEngine;

public class GifUI : MonoBehaviour
{
    public void OnClose()
    {

        UIManager.instance.HidePanel("GifPanel");
    }
    public void OnBuyGif()
    {
    }
}
