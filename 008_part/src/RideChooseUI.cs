/*
 * Ride selection panel. OnClose sends LookXiaoxinFromRide to the scene object named Start, hides
 * RideChoosePanel by name and then opens the roles panel through RolesUI.Show.
 */
using UnityEngine;

public class RideChooseUI : MonoBehaviour
{
    public GameObject buyBtn;
    public int rideID;

    void OnEnable()
    {

    }

    public void OnClose()
    {
        GameObject.Find("Start").SendMessage("LookXiaoxinFromRide");
        UIManager.instance.HidePanel("RideChoosePanel");
        RolesUI.Show(-1, 0);
    }

    public void PreBtnClick()
    {
    }

    public void NextBtnClick()
    {

    }
    public void OnBuyClick()
    {

    }

    public void CallRideClick()
    {

    }

    void Rfresh()
    {

    }
}
