/*
 * When the component wakes, it fills an AppDomainSetup with base, configuration, private-bin,
 * cache and shadow-copy settings, turns on shadow copying for the current domain, and then creates
 * a child domain named TestCreate.
 */
using System;
using System.IO;
using UnityEngine;

public class NewScripts: MonoBehaviour
{
    public void Awake()
    {
        AppDomainSetup objAds = new AppDomainSetup();
        objAds.ApplicationBase =
            "Base-TestCreate";
        objAds.ConfigurationFile =
            AppDomain.CurrentDomain.BaseDirectory;
        // The private bin folder is the "private" folder under the current domain's base
        // directory.
        objAds.PrivateBinPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "private");
        objAds.CachePath = objAds.ApplicationBase;
        objAds.ShadowCopyFiles = "true";
        objAds.ShadowCopyDirectories = objAds.ApplicationBase;
        AppDomain.CurrentDomain.SetShadowCopyFiles();

        AppDomain adChild = AppDomain.CreateDomain("TestCreate");

    }
}
