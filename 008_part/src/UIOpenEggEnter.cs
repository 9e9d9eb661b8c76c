/*
 * Sets up a button that opens the egg-drawing UI for one kind of reward. Init stores the reward
 * item, the fragment item and the fragment count, then rebinds the button's click to the handler
 * for the given source. Each handler builds an OpenEggParam: its canContinue reports the unlock
 * state as an int, and its OnResult grants the reward on success. The handler then shows
 * OpenEggUI, in some cases at a depth above the topmost panel.
 */
using UnityEngine;

public class UIOpenEggEnter : MonoBehaviour {
	
	/// <summary>
	/// Defaults used until Init replaces them.
	/// </summary>
	private int itemId = 851;
	private int fragmentId = 1040;
	private int count = 10;
	private bool isOnlyOnce;

	private OpenEggFrom mFrom;

	private bool changeOpenEggUI = false;
	
	public void Init(int itemId, int fragmentId, int fragmentCount, bool isOnlyOnce, OpenEggFrom from, bool changeUI = false){
		this.itemId = itemId;
		this.fragmentId = fragmentId;
		this.count = fragmentCount;
		this.mFrom = from;
		this.isOnlyOnce = isOnlyOnce;
        this.changeOpenEggUI = changeUI;

		var btn = this.GetComponent<UIButton> ();
		// Clears earlier handlers so a reused button gets only one binding; handlers are looked up
		// by name string, so renaming a method unbinds it.
		btn.onClick.Clear();
		switch (mFrom) {
		case OpenEggFrom.OpenEggFrom_Normal:
			btn.onClick.Add(new EventDelegate(this,"OnNormal"));
			break;
		case OpenEggFrom.OpenEggFrom_Weapon:
			btn.onClick.Add(new EventDelegate(this,"OnOpenWeapon"));
			break;
		case OpenEggFrom.OpenEggFrom_Equit:
			btn.onClick.Add(new EventDelegate(this,"OnOpenEquip"));
			break;
        case OpenEggFrom.OpenEggFrom_Pet:
            btn.onClick.Add(new EventDelegate(this, "OnOpenPet"));
            break;
        case OpenEggFrom.OpenEggFrom_RoleWeapon:
            btn.onClick.Add(new EventDelegate(this, "OnOpenRoleWeapon"));
            break;
		}
	}

	public void OnNormal(){
		// The -1 ids and count stand for no real item, and canContinue always reports the item as
		// unlocked.
		var param = new OpenEggParam (-1, -1, -1,false, OpenEggParam.OpenEggReason.OpenEggReason_DebugTest);
		param.canContinue = delegate() {
			return (int)OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
		};
		OpenEggUI.Show (OpenEggFrom.OpenEggFrom_Normal, param);
	}

	public void OnOpenEquip(){
        var param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, OpenEggParam.OpenEggReason.OpenEggReason_OpenEquip);
		param.canContinue = delegate() {

			// Status order: IsUnlock when the count is negative or the item is already owned;
			// otherwise CanUnlock with enough fragments, else Can. With count 10 and 12 fragments
			// owned, the result is CanUnlock.
			var rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
			//是否已经解锁
			if(count<0 || ItemManager.instance.GetItem(itemId).Count>0){//装备已经解锁 不需要继续归纳
				rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
			}else{
				//是否有足够碎片解锁装备
				if(ItemManager.instance.GetItem(fragmentId).Count >= count){
					rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_CanUnlock;
				}else{
					rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_Can;
				}
			}

			return (int)rlt;
		};

		// Grants one of the item, but only on a true result.
		param.OnResult = delegate(bool result) {
			if(result){
				ItemManager.instance.AddItem(itemId,1);
			}
		};
		OpenEggUI.Show (OpenEggFrom.OpenEggFrom_Equit, param);
	}

	public void OnOpenWeapon(){
		var param = new OpenEggParam (itemId, fragmentId, count,isOnlyOnce, OpenEggParam.OpenEggReason.OpenEggReason_OpenWeapon);
		param.canContinue = delegate() {
			
			var rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
			//是否已经解锁
			if(!UIWeaponManager.instance.GetCanEvolve(itemId)){//装备已经解锁 不需要继续归纳
				rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
			}else{
				//是否有足够碎片解锁装备
				if(ItemManager.instance.GetItem(fragmentId).Count >= count){
					rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_CanUnlock;
				}else{
					rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_Can;
				}
			}
			
			return (int)rlt;
		};
		
		param.OnResult = delegate(bool result) {
			// A true result raises the weapon's evolve level instead of adding an item.
			if(result){
				//解锁武器
				UIWeaponManager.instance.AddEvoLevel(itemId);
			}
		};

        // A depth 800 above the top panel keeps the egg UI in front of whatever is open.
        int topZ = UIManager.instance.GetTopPanelZ() + 800;
		OpenEggUI.Show (OpenEggFrom.OpenEggFrom_Weapon, param,topZ);
	}

    public void OnOpenPet()
    {
        // Closes the lacking-fragment panel first when it is open.
        if (UIManager.instance.GetPanel("UILackPetFrgmtPanel"))
            UIManager.instance.HidePanel("UILackPetFrgmtPanel", false);
        // Pet draws use the equipment reason, and the changeOpenEggUI value from Init is passed on
        // to the UI.
        var param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, OpenEggParam.OpenEggReason.OpenEggReason_OpenEquip);
        param.canContinue = delegate()
        {

            var rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_Can;
            //是否已经解锁
            if (count < 0 || ItemManager.instance.GetItem(itemId).Count > 0)
            {//装备已经解锁 不需要继续归纳
                rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
            }
            else
            {
                //是否有足够碎片解锁装备
                if (ItemManager.instance.GetItem(fragmentId).Count >= count)
                {
                    rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_CanUnlock;
                }
                else
                {
                    rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_Can;
                }
            }

            return (int)rlt;
        };

        param.OnResult = delegate(bool result)
        {
            if (result)
            {
                ItemManager.instance.AddItem(itemId, 1);
            }
        };
        int topZ = UIManager.instance.GetTopPanelZ() + 800;
        OpenEggUI.Show(OpenEggFrom.OpenEggFrom_Pet, param, topZ, changeOpenEggUI);
    }

    public void OnOpenRoleWeapon() {
        // Sends a page log with the drawn item id before the draw opens.
        AldeniaManager.instance.logSender.SendPageLog(false,"武器界面","神秘探险按钮",
                "抽取的武器id__"+itemId);
        var param = new OpenEggParam(itemId, fragmentId, count, isOnlyOnce, OpenEggParam.OpenEggReason.OpenEggReason_OpenEquip);
        param.canContinue = delegate() {
            var rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
            //是否已经解锁
            if (count < 0 || ItemManager.instance.GetItem(itemId).Count > 0) { //装备已经解锁 不需要继续归纳
                rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_IsUnlock;
            } else {
                //是否有足够碎片解锁装备
                if (ItemManager.instance.GetItem(fragmentId).Count >= count) {
                    rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_CanUnlock;
                } else {
                    rlt = OpenEggParam.OpenEggStatus.OpenEggStatus_Can;
                }
            }
            return (int)rlt;
        };
        param.OnResult = delegate(bool result) {
            if (result) {
                ItemManager.instance.AddItem(itemId, 1);
            }
        };
        // Shown without a depth, unlike the weapon and pet draws.
        OpenEggUI.Show(OpenEggFrom.OpenEggFrom_RoleWeapon, param);
    }
}
