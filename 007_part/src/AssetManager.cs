/*
 * Loads every listed Resources path synchronously, then invokes the callback within the same call.
 */
using UnityEngine;

/// <summary>
/// 游戏场景的资源加载，加载完成后回调
/// </summary>
public class AssetManager : MonoBehaviour
{
    private static AssetManager instance;
    public static AssetManager Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<AssetManager>();
            return instance;
        }
    }

    public string[] assetPaths = new string[0];     //进入游戏前预先加载的资源

    public void LoadAsset(OnAssetLoaded callback)
    {
        // The loaded objects are not kept by this method.
        foreach (string path in assetPaths)
            Resources.Load(path);
        if (callback != null)
            callback();
    }
}
