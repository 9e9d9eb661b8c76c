/*
 * In Awake, picks a random ready promotion for this slot, shows its icon or banner texture, and
 * reports the display through GMGSDK. If there is no usable promotion or the promotion stage has
 * not started, it moves the listed UI items to their fallback positions and deactivates itself. A
 * click opens the detail panel or runs the promotion's click action.
 */
using UnityEngine;

/// <summary>
/// 推广位标志脚本,需要UITexture+UIButton
/// </summary>
[RequireComponent(typeof(UIButton), typeof(UITexture))]
public class PromotionBtn : MonoBehaviour
{
    public PromotionPos pos;
    public PromotionType btnType;
    /// <summary>
    /// 没有显示推广时的替换坐标
    /// </summary>
    public PromotionUIItem[] uiItems;

    public bool hasDetail = false;

    PromotionManager mgr;
    PromotionDataVO data;
    void Awake()
    {
        mgr = PromotionManager.instance;
        if (mgr == null) {
            return;
        }

        data = mgr.GetPromontion(btnType, hasDetail);

        // Selection happens only once, in Awake, so a button created before the downloads finish
        // stays hidden.
        if (data == null || !PromotionManager.instance.CheckIsPromotion())
        {
            //替换UI
            if (uiItems != null && uiItems.Length != 0)
            {
                for (int i = 0; i < uiItems.Length; i++)
                {
                    uiItems[i].rectTrans.localPosition = uiItems[i].nonePos;
                }
            }

            gameObject.SetActive(false);

            return;
        }

        UITexture tex = GetComponent<UITexture>();
        if (btnType == PromotionType.ICON)
        {
            tex.mainTexture = data.iconTexture;
        }
        else
        {
            tex.mainTexture = data.bannerTexture;
        }

        //GS-GMG服务器上报推广位展示通知
     
        GMGSDK.SendGamePromotionLog((int)pos,data.id);
    }

    public void OnBtnClick()
    {
        if (hasDetail)
        {
            PromotionDetailUI.OpenUI(pos, data);
        }
        else
        {
            mgr.OpenUrl(pos, data);
        }
    }
}
