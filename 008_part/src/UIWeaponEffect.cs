/*
 * Toggles a weapon's normal and imbue effect objects together, switching the couple copies only
 * when the couple flag is set; ShowEffect records whether the last call showed or hid them.
 */
using UnityEngine;

public class UIWeaponEffect : MonoBehaviour
{
    public GameObject NormalEffect;
    public GameObject NormalEffectCouple;
    public GameObject ImbueEffect;
    public GameObject ImbueEffectCouple;
    public bool ShowEffect = false;

    public void HideAllEffect(bool couple)
    {
        ShowEffect = false;
        NormalEffect.SetActive(false);
        ImbueEffect.SetActive(false);
        // Couple copies are left untouched when couple is false.
        if (couple)
        {
            NormalEffectCouple.SetActive(false);
            ImbueEffectCouple.SetActive(false);
        }
    }

    public void ShowImbueEffect(bool couple)
    {
        ShowEffect = true;
        NormalEffect.SetActive(true);
        ImbueEffect.SetActive(true);
        if (couple)
        {
            NormalEffectCouple.SetActive(true);
            ImbueEffectCouple.SetActive(true);
        }
    }
}
