/*
 * Keeps a static registry of UIAtlas holders keyed by atlas name, each living on its own
 * GameObject that survives scene loads. Create starts an asset-bundle download coroutine at once,
 * while Add wraps an atlas that is already loaded. SetSprite assigns a sprite from the atlas to a
 * widget when the atlas is loaded. Until then it queues the request and starts a download if none
 * is running. Download applies every queued request once the atlas arrives. On a failed download
 * with network access, it raises a stored cache version so the next attempt fetches the bundle
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 动态图集
/// </summary>
public class DynamicAtlas : MonoBehaviour
{
    /// <summary>
    /// Stays null until a download succeeds or Add sets it, and SetSprite branches on this.
    /// </summary>
    private UIAtlas atlas = null;
    /// <summary>
    /// Pending requests keyed by widget, so a second request for the same widget replaces the
    /// first.
    /// </summary>
    private Dictionary<UISprite, DynamicAtalsCachingItem> caching = new Dictionary<UISprite, DynamicAtalsCachingItem>();
    private string url;
    private string atlasName;
    /// <summary>
    /// Stops SetSprite from starting a second Download coroutine while one is running; cleared in
    /// the finally block.
    /// </summary>
    private bool isDowning = false;

    /// <summary>
    /// Calling Create or Add with a name already present overwrites the entry, and the earlier
    /// GameObject is left in place.
    /// </summary>
    private static Dictionary<string, DynamicAtlas> mAtlasMap = new Dictionary<string, DynamicAtlas>();
    private static Dictionary<string, string> mDynamicAtlasUrlMap = new Dictionary<string, string>();

    /// <summary>
    /// 创建图集
    /// </summary>
    /// <param name="url"></param>
    /// <param name="atlasName"></param>
    /// <returns></returns>
    public static DynamicAtlas Create(string url, string atlasName)
    {
        DynamicAtlas instance = null;

        GameObject _this = new GameObject("DynamicAtlas");
        instance = _this.AddComponent<DynamicAtlas>();
        instance.Init(url, atlasName);
        mAtlasMap[atlasName] = instance;

        mDynamicAtlasUrlMap[atlasName] = url;

        // The object survives scene loads, so the registry entry keeps pointing at a live
        // component.
        DontDestroyOnLoad(_this);
        return instance;
    }

    /// <summary>
    /// 获得图集
    /// </summary>
    /// <param name="atlasName"></param>
    /// <returns></returns>
    public static DynamicAtlas Get(string atlasName)
    {
        if (mAtlasMap.ContainsKey(atlasName))
        {
            return mAtlasMap[atlasName];
        }
        return null;
    }

    /// <summary>
    /// 添加图集
    /// </summary>
    /// <param name="atlasName"></param>
    /// <param name="atlas"></param>
    /// <returns></returns>
    public static DynamicAtlas Add(string atlasName, UIAtlas atlas)
    {
        DynamicAtlas instance = null;

        GameObject _this = new GameObject("DynamicAtlas");
        instance = _this.AddComponent<DynamicAtlas>();
        instance.atlasName = atlasName;
        instance.atlas = atlas;
        mAtlasMap[atlasName] = instance;

        // An empty url is recorded for atlases passed in directly rather than downloaded.
        mDynamicAtlasUrlMap[atlasName] = "";
         
        DontDestroyOnLoad(_this);
        return instance;
    }

    /// <summary>
    /// 获得缓存图集版本号
    /// </summary>
    /// <returns></returns>
    public int GetCachingVer(string altasName)
    {
        // Reads a version from PlayerUtils under "Dynamic_" + atlasName + "_Ver", defaulting to 1
        // when nothing is stored.
        return PlayerUtils.GetInt("Dynamic_" + atlasName + "_Ver", 1);
    }

    /// <summary>
    /// 保存缓存图集版本号
    /// </summary>
    /// <param name="verCode"></param>
    public void SetCachingVer(string atlasName, int verCode)
    {
        PlayerUtils.Save("Dynamic_" + atlasName + "_Ver", verCode);
    }

    private void Init(string url, string atlasName)
    {
        this.url = url;
        this.atlasName = atlasName;
        StartCoroutine(Download());
    }

    /// <summary>
    /// 流加载图集
    /// </summary>
    /// <returns></returns>
    private IEnumerator Download()
    {
        isDowning = true;
        //先判断本地版本号是否有图集缓存,没有取默认版本
        int cachingVerCode = GetCachingVer(atlasName);
        // The version is passed to LoadFromCacheOrDownload, so a different number makes it
        // download the bundle instead of using the cached copy.
        var requester = WWW.LoadFromCacheOrDownload(url, cachingVerCode);
        yield return requester;

        try
        {
            if (string.IsNullOrEmpty(requester.error))
            {
                AssetBundle asset = requester.assetBundle;
                requester.Dispose();
                requester = null;
                atlas = (asset.LoadAsset(atlasName) as UIAtlas);
                // Unload(false) frees the bundle but keeps the atlas already loaded from it.
                asset.Unload(false);
                //加载图集上等待的贴图
                IEnumerator<UISprite> iter = caching.Keys.GetEnumerator();
                if (iter != null)
                {
                    // Queued requests are applied only when the atlas loaded. SetSprite then takes
                    // its assignment branch and never writes to caching while it is being
                    // enumerated. Otherwise the requests stay queued for a later attempt.
                    if (atlas != null)
                    {
                        while (iter.MoveNext())
                        {
                            DynamicAtalsCachingItem item = caching[iter.Current];
                            SetSprite(item.spLogo, item.spriteName, item.isPerfect);
                        }
                        caching.Clear();
                    }
                }
            }
            else
            {
                throw new Exception(requester.error);
            }
        }
        catch
        {
            //下载失败，并开启网络适配时，需要再次重拉一次新版本图集覆盖缓存
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                SetCachingVer(atlasName, cachingVerCode + 1);
            }
        }
        finally
        {
            isDowning = false;
        }
    }

    /// <summary>
    /// 图集资源是否准备
    /// </summary>
    public bool IsReady
    {
        get
        {
            return atlas != null;
        }
    }

    /// <summary>
    /// 设置贴图
    /// </summary>
    /// <param name="spLogo"></param>
    /// <param name="spriteName"></param>
    /// <param name="perfect"></param>
    public void SetSprite(UISprite spLogo, string spriteName, bool perfect)
    {
        try
        {
            if (spLogo != null && atlas != null && IsReady)//判断图集是否准备完毕
            {
                // An unknown sprite name leaves the widget unchanged and is not queued.
                if (atlas.GetSprite(spriteName) == null)//没找到的sprite无法使用
                    return;
                spLogo.atlas = atlas;
                spLogo.spriteName = spriteName;
                if (perfect)
                {
                    spLogo.MakePixelPerfect();
                }

            }
            else if (atlas == null)//图集还没加载,这种情况可能发生在调用图片加载完后调用设置
            {
                DynamicAtalsCachingItem item = new DynamicAtalsCachingItem();
                item.spLogo = spLogo;
                item.spriteName = spriteName;
                item.isPerfect = perfect;
                caching[spLogo] = item;
                if (!isDowning)
                {
                    StartCoroutine(Download());
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("加载动态图集报错 ： " + e.Message);
        }

    }

}

/// <summary>
/// Holds one deferred SetSprite call until Download replays it.
/// </summary>
class DynamicAtalsCachingItem
{
    public UISprite spLogo;
    public string spriteName;
    public bool isPerfect;
}
