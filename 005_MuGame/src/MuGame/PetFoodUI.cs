/*
 * Food panel: when enabled, each child slot under petTr shows the sprite and count of the matching
 * food item. Clicking a slot opens the buy panel for that food.
 */
using UnityEngine;

namespace MuGame
{
    public class PetFoodUI : MonoBehaviour
    {
        public static string Name = "PetFoodPanel";

        public Transform petTr;

        void OnEnable()
        {
            this.UpdateFoods();
        }

        private void UpdateFoods()
        {
            PetFood[] foods = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr;
            for (int idx = 0; idx < petTr.childCount; ++idx)
            {
                // Slots beyond the number of configured foods are left as they are.
                if (idx < foods.Length)
                    this.InitFood(petTr.GetChild(idx), PetManager.SharedPetManager().GetPetFoodItem(foods[idx]));
                
            }
        }

        public void OnClose()
        {
            UIManager.instance.HidePanel(Name);
        }

        private void InitFood(Transform foodTr, Item foodItem)
        {
            UISprite sprite = foodTr.FindChild("foodSprite").GetComponent<UISprite>();
            sprite.spriteName = foodItem.spriteName;
            sprite.MakePixelPerfect();

            UILabel label = foodTr.FindChild("foodNum").GetComponent<UILabel>();
            label.text = "x" + foodItem.Count;
        }

        public void OnClickFood(GameObject obj)
        {
            int foodId = 0;
            // The number after the first four characters of the clicked object's name is taken as
            // the food: a suffix of 3 becomes index 2. A name without a numeric suffix does
            // nothing.
            if (int.TryParse(obj.name.Substring(4), out foodId))
            {
                --foodId;
                UIManager.instance.ShowPanel(BuyPetFoodUI.Name, 3000);
                // The panel is shown first so that GetPanel finds it before Init is sent.
                UIManager.instance.GetPanel(BuyPetFoodUI.Name).SendMessage("Init", foodId);
            }
        }
    }
}
