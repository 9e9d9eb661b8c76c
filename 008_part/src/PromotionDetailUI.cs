/*
 * A panel showing a promotion's large image. OpenUI shows the panel and then fills it through the
 * instance stored in Awake. Opening runs the manager's click action for the stored slot and closes
 * the panel.
 */
using UnityEngine;

public class PromotionDetailUI : MonoBehaviour
{
    public const string Name = "PromotionDetailUI";
    public UITexture img;
    static PromotionDetailUI instance;
    PromotionManager mgr;
    PromotionPos pos;
    PromotionDataVO data;
    void Awake()
    {
        instance = this;
        mgr = PromotionManager.instance;
    }

    void SetData(PromotionPos pos, PromotionDataVO data)
    {
        this.pos = pos;
        this.data = data;
        img.mainTexture = data.imgTexture;
    }

    public void OnClose()
    {
        Close();
    }

    public void OnClickOpen()
    {
        mgr.OpenUrl(pos, data);
        Close();
    }

    void Close()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public static void OpenUI(PromotionPos pos, PromotionDataVO data)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.SetData(pos,data);
    }
}
