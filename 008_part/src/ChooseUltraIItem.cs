/*
 * Places one selectable helper icon in a horizontal row and fills it with either a sprite or a pet
 * model. The caller runs Refresh once per slot, passing the slot's 1-based position and the number
 * of slots being shown; a hidden slot is only deactivated.
 */
using UnityEngine;

public class ChooseUltraIItem : MonoBehaviour {

    public int roleId;

    public UISprite avatar;
    public Transform avatarPos;

    int bacWidth = 530;
    int disSnap = 5;

    public void Refresh(int roleid,bool isShow,int showIndex,int totalCount) {
        if (isShow)
        {
            roleId = roleid;
            this.gameObject.SetActive(true);
            // Ids strictly between 31 and 31 plus the pet count take the pet branch, so id 31
            // itself falls through to the sprite branch below. Id 34 also uses a sprite.
            if (roleid > 31 && roleid < 31 + PetManager.SharedPetManager().GetPetCount())
            {
                if (roleid == 34)
                {
                    avatar.gameObject.SetActive(true);
                    avatar.spriteName = ItemManager.instance.GetItem(roleid).spriteName;
                    avatar.SetMaxScale(110);

                }
                else {
                    // Old children are deleted first so that repeated refreshes do not stack
                    // several pet models under avatarPos.
                    avatarPos.DeleteAllChild();
                    avatar.gameObject.SetActive(false);
                    GameObject pet = PetModelManager.SharedPetModelManager().getPetSpine(roleid);
                    pet.transform.parent = avatarPos;
                    pet.transform.localPosition = Vector3.zero;
                    pet.transform.localRotation = Quaternion.identity;
                    pet.transform.localScale = Vector3.one;
                }
            }
            else {
                avatar.gameObject.SetActive(true);
                avatar.spriteName = ItemManager.instance.GetItem(roleid).spriteName;
                avatar.SetMaxScale(110);
            }
            

            // Spacing example for totalCount 3: 530/2 - 3*5 = 250. Then posx = 265 - 2.0*250 =
            // -235, so positions 1, 2 and 3 land at 15, 265 and 515. Max keeps a single slot from
            // dividing by zero.
            int splacelength = (bacWidth)/Mathf.Max(totalCount-1, 1) - (6-totalCount)*disSnap;

            float posx = (bacWidth) / 2 - (totalCount + 1) / 2.0f * (splacelength);

            posx = posx + (showIndex) * (splacelength);

            Debug.Log (" TOTAL IS" + totalCount + "  showindex" + showIndex + " posx" + posx);
            this.transform.localPosition = new Vector3(posx, 0, 0);
        }
        else {
            this.gameObject.SetActive(false);
        }
    }


    
}
