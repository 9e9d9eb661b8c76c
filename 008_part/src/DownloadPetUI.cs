/*
 * Shows a download progress panel with a Spine preview of the pet being fetched. Either Show
 * overload opens the panel, plays the download sound and rebuilds the preview under petPos; the
 * second overload also stores a callback. Each frame Update polls the WWW that PetModelManager
 * exposes and mirrors its progress on the slider and label. Once the WWW is done, Update hides the
 * notice and this panel and runs the stored callback. OnClose asks for confirmation before
 * cancelling the download.
 */
using UnityEngine;
using Spine.Unity;
/// <summary>
/// 购买游戏宠物收集界面推送宠物时，如还没下载该宠物
/// </summary>
public class DownloadPetUI : MonoBehaviour 
{
    private const string Name = "DownloadPetPanel";
    /// <summary>
    /// Shared by both Show overloads and OnClose, which maps it to a model slot as petId minus 31.
    /// </summary>
    static int petId = 0;
    public static DownloadPetUI instance;
    public UISprite loadingProgress;
    public UISlider processBar;
    public UILabel processLabel;
    public Transform petPos;

    WWW petAssetWWW;

    private CallBack_Void loadEndCallback;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        petAssetWWW = PetModelManager.SharedPetModelManager().m_PetAssetFromWWW;
        if (petAssetWWW != null)
        {
            processBar.value = petAssetWWW.progress;
            // A progress of 0.437 shows as 43%, because the cast truncates.
            processLabel.text = (int)(petAssetWWW.progress * 100) + "%";
        }
        
        if (petAssetWWW != null && petAssetWWW.isDone)
        {
            NoticeUI.Hide();
            UIManager.instance.HidePanel(Name, false);

            if (loadEndCallback != null)
            {
                loadEndCallback();
            }

        }
    }

    public static void Show(OpenDownloadUIFrom from,int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        MusicManager.instance.PlayPetDownLoad();
        switch (from)
        {
            // 默认 takes the id the manager is loading; 购买游戏中推送宠物 takes the id PushJDPanel is
            // currently showing.
            case OpenDownloadUIFrom.默认:
                petId = PetModelManager.SharedPetModelManager().curLoadId;
                break;
            case OpenDownloadUIFrom.购买游戏中推送宠物:
                petId = PushJDPanel.instance.getCurPushPetId();
                break;
        }
        instance.CreateSpine(petId);
    }

    public static void Show(int itemId, int depth = 0,CallBack_Void callback = null)
    {
        // Id 31 only hides the panel and returns, leaving the preview and the callback untouched.
        if (itemId == 31)
        {
            UIManager.instance.HidePanel(Name, false);
            return;
        }
        
        petId = itemId;
        UIManager.instance.ShowPanel(Name, depth);
        MusicManager.instance.PlayPetDownLoad();        
        instance.CreateSpine(itemId);
        instance.loadEndCallback = callback;
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClose()
    {
        NoticeUI.Show("是否停止下载宠物", delegate(bool result)
        {
            int tmpPetid = petId-31;
            // Cancels only when the user confirms and slot petId-31 has no loaded model yet, e.g.
            // pet 33 checks m_PetModels[2].
            if (result && PetModelManager.SharedPetModelManager().m_PetModels[tmpPetid] == null)
            {
                PetModelManager.SharedPetModelManager().CancelDownLoadPetAsset();
                UIManager.instance.HidePanel(Name, false);
                if (UIManager.instance.GetPanel("PushJDPanel") != null)
                {
                    PushJDPanel.Hide();
                }
                if (GameRunUI.instance != null)
                {
                    LTUIInterface.instance.ResumeGame();
                }
            }
            
        }, null, false, 1010, "确定");
    }

    /// <summary>
    /// 宠物Id-->宠物模型
    /// </summary>
    /// <param name="petId"></param>
    /// <returns></returns>
    private GameObject CreateSpine(int petId)
    {
        deleteAllChild(petPos);
        GameObject go = PetModelManager.SharedPetModelManager().getPetSpine(petId);

        go.transform.parent = petPos;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        SkeletonAnimation spine = go.GetComponent<SkeletonAnimation>();
        // Pet 33 loops the daiji2 idle on track 0; every other pet loops daiji.
        if (petId == 33)
        {
            spine.state.SetAnimation(0, "daiji2", true);
        }
        else
        {
            spine.state.SetAnimation(0, "daiji", true);
        }
        return go;
    }
    public void deleteAllChild(Transform transform)
    {
        // Destroy is deferred to the end of the frame, so childCount and the indices stay fixed
        // while the loop runs.
        for (int tmpIndex = 0; tmpIndex < transform.childCount; tmpIndex++)
        {
            Destroy(transform.GetChild(tmpIndex).gameObject);
        }
    }
  
}
