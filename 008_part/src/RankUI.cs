/*
 * Shows a leaderboard panel. OnEnable hides the reward button when the SDK's IsCM() is true, puts
 * the scroll view back at its origin and requests ranking data, except on the first-ever open with
 * internet. On that first open, Start records the open in PlayerPrefs and shows the nickname panel
 * instead. GetGameRank asks RankManager for data, and OnGetGameRank rebuilds one row per entry
 * from the RankListItem prefab before filling the player's own rank, score and time label. Rows
 * are kept in rankItemList so DestroyRankItem can remove them before a rebuild and on close.
 */
using UnityEngine;

public class RankUI : MonoBehaviour {

    public UIGrid grid;
    public UILabel timeLabel;
    public UILabel scoreLabel;
    public UILabel rankLabel;
    public Transform DragPanel;
    int count = 0;

    AldeniaUserInfo[] infos;
    public int curColumnId = 0;		//当前显示的列表的Id

    public GameObject rewardBtn;

    RankManager rankManager;
	
    GameObject []rankItemList;
	void OnEnable(){
        rewardBtn.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());

        rankManager = RankManager.instance;
        // Position, clipOffset and the SpringPanel target are all zeroed together, so a spring
        // still running from the last scroll does not move the list away from the top again.
        DragPanel.transform.localPosition = Vector3.zero;
        DragPanel.transform.GetComponent<UIPanel>().clipOffset = Vector3.zero;
        DragPanel.GetComponent<SpringPanel>().target = Vector3.zero;

        // On the first open with internet this skips the fetch and Start shows the nickname panel.
        // Later opens, and any open without internet, fetch right away.
        if (PlayerPrefs.GetInt("firstOpenRank") != 0 || !PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            GetGameRank();
        }
	}

    void Start()
    {
        // Start runs after the first OnEnable, so that OnEnable already saw the flag as 0; setting
        // it to 1 here makes every later opening fetch in OnEnable.
        if (PlayerPrefs.GetInt("firstOpenRank") == 0)
        {
            PlayerPrefs.SetInt("firstOpenRank", 1);
            if (PaymentManager.instance.paymentSdk.isHaveInternet)
                UIManager.instance.ShowPanel("UpdateNicknamePanel");
        }
    }
	
    public void GetGameRank(){
        Debug.Log("GetGameRank");
        // RankManager calls OnGetGameRank when the data is ready; the callback reads
        // rankManager.rankUsersInfo instead of receiving the data as an argument.
        rankManager.GetGameRank(OnGetGameRank);
    }

    void OnGetGameRank(){
        // Old rows are destroyed first, so repeated fetches do not stack duplicate rows under the
        // grid.
        DestroyRankItem();
        infos = rankManager.rankUsersInfo;
        if (infos != null)
        {
            // The prefab is loaded from Resources on each callback. When infos is null no rows are
            // built, but the grid layout and the player labels below are still updated.
            UnityEngine.Object obj = Resources.Load("UI/RankListItem", typeof(GameObject));
            GameObject prefab = obj as GameObject;
            rankItemList = new GameObject[infos.Length];
            for (int i = 0; i < infos.Length; i ++ ){
                AldeniaUserInfo info = infos[i];
                GameObject item = GameObject.Instantiate(prefab) as GameObject;
                rankItemList[i] = item;
                item.name = "item" + i;
                item.SetActive(true);
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                // Ranks 1 to 3 show the icon with sprite ph_1, ph_2 or ph_3 and hide the id label;
                // every other rank shows the id label. The id text is set for all rows, e.g. rank
                // 7 gets "7.".
                if (info.rank == 1)
                {
                    item.transform.FindChild("icon").gameObject.SetActive(true);
                    item.transform.FindChild("id").gameObject.SetActive(false);
                    item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "ph_1";
                }
                else if (info.rank == 2)
                {
                    item.transform.FindChild("icon").gameObject.SetActive(true);
                    item.transform.FindChild("id").gameObject.SetActive(false);
                    item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "ph_2";
                }
                else if (info.rank == 3)
                {
                    item.transform.FindChild("icon").gameObject.SetActive(true);
                    item.transform.FindChild("id").gameObject.SetActive(false);
                    item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "ph_3";
                }
                else
                {
                    item.transform.FindChild("icon").gameObject.SetActive(false);
                    item.transform.FindChild("id").gameObject.SetActive(true);
                }

                item.transform.FindChild("id").GetComponent<UILabel>().text = info.rank + ".";
                item.transform.FindChild("userScore").GetComponent<UILabel>().text = "" + info.score;
                item.transform.FindChild("userName").GetComponent<UILabel>().text = "" + info.nickName;
                count ++;
            }
        }
        // The new children are laid out at once. DragPanel is then deactivated and reactivated,
        // which runs its components' disable and enable handlers after the rows change.
        grid.repositionNow = true;
        grid.Reposition();
        DragPanel.gameObject.SetActive(false);
        DragPanel.gameObject.SetActive(true);
        timeLabel.text = rankManager.overTime;
        // The player's own entry comes from rankManager.mUserInfo, separate from the listed rows.
        rankLabel.text = "" + rankManager.mUserInfo.rank;
        scoreLabel.text = "" + rankManager.mUserInfo.score;
    }

    public void DestroyRankItem(){
        // Unity defers Destroy to the end of the frame; nulling the array keeps a second call from
        // walking the same rows again.
        if (rankItemList != null)
        {
            for (int i = 0; i < rankItemList.Length; i++)
            {
                Destroy(rankItemList[i]);
            }
            rankItemList = null;
        }
    }

    /// <summary>
    /// Rows are removed before hiding, so the next open starts with an empty grid until data
    /// returns.
    /// </summary>
    public void OnClose(){
        DestroyRankItem();
        UIManager.instance.HidePanel("RankPanel");
    }

    public void GetReward()
    {
        Debug.Log("Get Reward");
        // Opens the SDK's old-rank view for the dailyRank list; the button that calls this is
        // shown only when IsCM() is false.
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "dailyRank");
    }
}
