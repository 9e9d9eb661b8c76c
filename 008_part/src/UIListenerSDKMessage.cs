/*
 * Handles login callbacks by recording them in isLoginSuccess. On success it also marks the login
 * on LTUIInterface and hides the main UI's login button, but only when MainUI.instance exists; any
 * exception raised there is swallowed.
 */
using System;
using UnityEngine;

public class UIListenerSDKMessage : MonoBehaviour 
{
    public bool isLoginSuccess;

    public void LoginQHSuccess()
    {
        isLoginSuccess = true;
        try
        {
            if (MainUI.instance != null)
            {
                Debug.Log("LoginQHSuccess");
                LTUIInterface.instance.HasQihuLogin = true;
                MainUI.instance.HideqihuLoginBtn();
            }
        }
        catch (Exception)
        {
        }
    }

    public void LoginQHFail()
    {
        isLoginSuccess = true;
        try
        {
        }
        catch (Exception)
        {
        }
    }
}
