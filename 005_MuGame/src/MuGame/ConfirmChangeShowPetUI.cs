/*
 * Confirmation dialog: confirming hides it and sends ChangeShowPet to the check-pet panel, and
 * closing only hides it.
 */
using UnityEngine;

namespace MuGame
{
    public class ConfirmChangeShowPetUI : MonoBehaviour
    {
        public static string Name = "ConfirmChangeShowPetPanel";

        public void OnConfirm()
        {
            UIManager.instance.HidePanel(Name);
            // Uses SendMessage's default options, so Unity logs an error if the check-pet panel
            // has no ChangeShowPet receiver.
            UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("ChangeShowPet");
        }

        public void OnClose()
        {
            UIManager.instance.HidePanel(Name);
        }
    }
}
