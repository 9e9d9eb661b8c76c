/*
 * Shows one avatar choice: BindData sets the icon and starts unselected, SetChoice swaps the
 * background sprite, and a click hands this button to the avatar panel's OnChoice.
 */
using UnityEngine;

public class UIAvatarButton : MonoBehaviour {

    public UISprite spLogo;
    public UISprite spBg;

    public AvatarItem bindData;

    private bool isChoice = false;

    public void BindData(AvatarItem item) {
        this.bindData = item;

        spLogo.spriteName = item.spriteName;
        spLogo.MakePixelPerfect();

        
        SetChoice(false);
    }

    public void SetChoice(bool isChoice) {
        this.isChoice = isChoice;

        if (isChoice) {
            spBg.spriteName = "xztx_xuanzhong";
        } else {
            spBg.spriteName = "rwsj_lv_bg";
        }
    }

    public void OnChoice() {
        UIUpdateActivityAvatarPanel.instance.OnChoice(this);
    }
}
