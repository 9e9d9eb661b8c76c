/*
 * Keeps the promotion entries, downloads their images, and hands random ready entries to buttons.
 * LoadDataCallback builds entries from a server list and starts DownImg. DownImg fetches each
 * entry's icon, banner and large image in turn, then marks the entry done. GetPromontion only
 * considers done entries that have the textures the caller needs. CheckIsPromotion gates display
 * on the player's level and caches the result in Is_ShowPromotion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PromotionManager : MonoBehaviour {
	public static PromotionManager instance;
    PromotionDataVO[] data;
    const int ERROR_COUNT = 3;

    void Awake()
    {
        instance = this;

        DontDestroyOnLoad(this);
    }
    public void Initialize()
    {
        LoadData();

        CheckIsPromotion();
   }

	//是否是推广阶段
	public bool CheckIsPromotion()
	{
        // When the next challenge level is 1 promotions stay off; from 2 upward they show.
        bool is_promotion = ModelLevelManager.instance.getNextChanllegeLevel() > 1;

        Is_ShowPromotion = is_promotion;

        return is_promotion;
	}

	bool isLoadData=false;

    //读取推广数据
	public void LoadData(){
        // The flag is set on the first call, so every later call returns immediately.
        if (isLoadData)
            return;
        isLoadData = true;
	}


    void LoadDataCallback(List<GameShowData> _list)
    {
        if (_list != null && _list.Count>0)
        {
            int num = _list.Count;
            // Replaces any previous array. A null or empty list keeps the existing data and only
            // logs.
            data = new PromotionDataVO[num];
            for (int i = 0; i < num; i++)
            {
                PromotionDataVO vo = new PromotionDataVO();
                vo.id = _list[i].id;
                vo.title = _list[i].title;
                vo.description = _list[i].description;
                vo.download_link = _list[i].downloadUrl;
                vo.icon = _list[i].icon;
                vo.img = _list[i].img;
                vo.banner = _list[i].banner;
                vo.clickEvent = _list[i].clickEvt;

                data[i] = vo;
            }
            StartCoroutine(DownImg());
        }
        else
        {
            Debug.LogError("wrong");
        }

    }
   

    public void OpenUrl(PromotionPos pos, PromotionDataVO vo)
    {
        if (vo == null)
            return;
        // In the editor an alert with the slot position also appears, then the entry's click
        // action runs with the position as an int.
        if (Application.isEditor)
        {
            UIManager.instance.showAlertTip("测试内推打开: " + pos);
        }
        vo.clickEvent((int)pos);
    }

	//下载图片数据
	IEnumerator DownImg(){
		for (int i = 0; i < data.Length; i++) 
		{
			PromotionDataVO vo=data[i];
            // With 3, count-- > 0 runs the loop for 3, 2 and 1, giving three tries per image and
            // stopping at the first good one.
            int count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW iconWWW = new WWW(vo.icon);
                yield return iconWWW;
                if (string.IsNullOrEmpty(iconWWW.error))
                {
                    // A texture 32 pixels wide or less counts as a failure; the request is
                    // disposed and retried.
                    if (iconWWW.texture != null && iconWWW.texture.width > 32)
                    {
                        vo.iconTexture = iconWWW.texture;
                        break;
                    }
                }
                iconWWW.Dispose();
                iconWWW = null;
            }
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW bannerWWW = new WWW(vo.banner);
                yield return bannerWWW;
                if (string.IsNullOrEmpty(bannerWWW.error))
                {
                    if (bannerWWW.texture != null && bannerWWW.texture.width > 32)
                    {
                        vo.bannerTexture = bannerWWW.texture;
                        break;
                    }
                }
                bannerWWW.Dispose();
                bannerWWW = null;
            }
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW imgWWW = new WWW(vo.img);
                yield return imgWWW;
                if (string.IsNullOrEmpty(imgWWW.error))
                {
                    if (imgWWW.texture != null && imgWWW.texture.width > 32)
                    {
                        vo.imgTexture = imgWWW.texture;
                        break;
                    }
                }
                imgWWW.Dispose();
                imgWWW = null;
            }
			// Set even if every try failed and a texture is still null; GetPromontion filters on
			// the textures themselves.
			vo.isDone = true;
		}
	}
    /// <summary>
    /// 随机推广数据
    /// </summary>
    public PromotionDataVO GetPromontion(PromotionType type, bool hasDetail)
    {
        if (data == null || data.Length == 0)
            return null;
        // randomList is a field reused by every call and holds the indices of eligible entries.
        randomList.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO vo = data[i];
            if (!vo.isDone)
                continue;
            bool canUse = false;
            if (type == PromotionType.ICON)
            {
                canUse = vo.iconTexture != null;
            }
            else if (type == PromotionType.BANNER)
            {
                canUse = vo.bannerTexture != null;
            }
            // Detail buttons also need the large image, and a type other than ICON or BANNER never
            // qualifies.
            if (canUse && hasDetail)
                canUse = vo.imgTexture != null;
            if (canUse)
                randomList.Add(i);
        }

        if (randomList.Count > 0)
        {
            int index = 0;
            // A single candidate is returned directly; otherwise Range(0, Count) picks an index
            // uniformly.
            if (randomList.Count == 1)
            {
                index = randomList[0];
            }
            else
            {
                index = randomList[Random.Range(0, randomList.Count)];
            }

            return data[index];
        }

        return null;
    }

    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        PromotionDataVO vo = null;
        for (int i = 0; i < data.Length; i++)
        {
            vo = data[i];
        }
    }

    List<int> randomList = new List<int>();

    public string testData = @"[{""id"":""12"",""title"":"" PUSH COC"",""description"":""PUSH11111"",""download_link"":""com.supercell.clashofclans"",""icon"":""http://images.example/ads/59672a237c17b.jpg"",""screen"":1,""url_scheme"":""com.example.game"",""img"":""http://images.example/ads/59672a2376270.jpg"",""banner"":""http://banners.example/20140612151819125912.jpg""}]";

    /// <summary>
    /// The last result of CheckIsPromotion.
    /// </summary>
    public bool Is_ShowPromotion = false;
}
