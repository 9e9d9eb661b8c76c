/*
 * Fetches competition standings and uploads scores through an Android Java class, then turns each
 * JSON reply into one shared CompetitionData. getCompetitionData and addCompetitionData each store
 * their callback in a field and call a static Java method, naming the handler that should receive
 * the reply. onGotCompetitionData and onGotRankDataAfterUpload pass that reply on to
 * parseCompetitionData. Both paths fill the same cached CompetitionData, so an upload refreshes
 * the ranks that earlier fetch callers hold, while leaving the header fields alone.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class CompetitionManager : MonoBehaviour {
    private static CompetitionManager instance;
    private GetCompetitionDataCallback comptitionCallback;
    private GetCompetitionDataCallback onCallbackForUpload;
    private CompetitionData competitionData;
    /// <summary>
    /// Lazily attaches the component to AldeniaManager's game object, so AldeniaManager.instance
    /// must already be set by its Awake before first use.
    /// </summary>
    public static CompetitionManager Instance {
        get {
            if (instance == null) {
                GameObject gameObject = AldeniaManager.instance.gameObject;
                instance = gameObject.AddComponent<CompetitionManager>();
            }
            return instance;
        }
    }

    private void Awake() {
        instance = this;
    }

    private AndroidJavaClass mJavaClass {
        get {
            return AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
        }
    }

    /// <summary>
    /// A null callback returns before any request is made. Each call replaces the stored callback,
    /// so if two fetches overlap only the later caller is called back. Without the Java class
    /// nothing is sent and no callback runs.
    /// </summary>
    public void getCompetitionData(GetCompetitionDataCallback _comptitionCallback) {
        if (_comptitionCallback == null) return;
        comptitionCallback = _comptitionCallback;
        Debug.Log("getCompetitionData");
        if (mJavaClass != null) {
            mJavaClass.CallStatic("getZhengBaiSaiT", "Zhengbasai", "onGotCompetitionData");
        }
    }

    private void onGotCompetitionData(string data) {
        Debug.Log("onGotCompetitionData");
        if (string.IsNullOrEmpty(data)) {
            if (comptitionCallback != null) {
                comptitionCallback(null);
            }
        } else {
            System.GC.Collect();
            parseCompetitionData(data, comptitionCallback);
        }
    }

    /// <summary>
    /// Calls back with null for an empty reply, non-dictionary JSON, a status other than 1 or empty
    /// data, and otherwise with the cached instance. Fields missing from a reply keep their earlier
    /// values: mRankInfo survives a reply without myrank, and otherRankInfos survives an empty rank
    /// list.
    /// </summary>
    private void parseCompetitionData(string data, GetCompetitionDataCallback callback, bool isOnlyRank=false) {
        if (string.IsNullOrEmpty(data)) {
            if (callback != null) {
                callback(null);
            }
        } else {
            Dictionary<string, System.Object> dic = Json.Deserialize(data) as Dictionary<string, System.Object>;
            if (dic == null) {
                if (callback != null) {
                    callback(null);
                }
            } else {
                // string.Concat turns a numeric 1 and the string "1" alike into "1" for the
                // comparison.
                if (string.Concat(dic["status"]) == "1") {
                    if (competitionData == null) competitionData = new CompetitionData();
                    // The raw reply is cached before the data check, so it is kept even when data
                    // turns out empty.
                    competitionData.serverData = data;

                    dic = dic["data"] as Dictionary<string, System.Object>;
                    if (dic == null || dic.Count == 0) {
                        if (callback!=null) callback(null);
                        return;
                    }
                    if (!isOnlyRank) {
                        competitionData.overTime = int.Parse(string.Concat(dic["time"]));
                        competitionData.id = string.Concat(dic["id"]);
                        competitionData.imgURL = string.Concat(dic["images"]);
                        competitionData.title = string.Concat(dic["title"]);
                    }
                    
                    // The as-casts give null when myrank or rank is not an object or a list, for
                    // example JSON false, so those blocks are skipped.
                    Dictionary<string, System.Object> myRankDataJson = dic["myrank"] as Dictionary<string, System.Object>;
                    List<System.Object> allRankJson = dic["rank"] as List<System.Object>;

                    if (myRankDataJson != null && myRankDataJson.Count > 0) {
                        Debug.Log("myrank is not false.");
                        if (string.Concat(dic["myrank"]) != "False" && string.Concat(dic["myrank"]) != "false") {
                            competitionData.mRankInfo = new AldeniaUserInfo();
                            competitionData.mRankInfo.mySelf = true;
                            competitionData.mRankInfo.score = string.Concat(myRankDataJson["score"]);
                            competitionData.mRankInfo.rank = int.Parse(string.Concat(myRankDataJson["rank"]));
                        }
                    }

                    if (allRankJson != null && allRankJson.Count > 0) {
                        // If an entry fails to parse, the catch ends the loop and keeps the
                        // entries filled so far: with three entries where the second has a
                        // non-numeric rank, slot 0 is set and slots 1 and 2 stay null.
                        competitionData.otherRankInfos = new AldeniaUserInfo[allRankJson.Count];

                        try {
                            AldeniaUserInfo info;
                            int index = 0;
                            foreach (Dictionary<string, System.Object> dicJSon in allRankJson) {
                                info = new AldeniaUserInfo();
                                info.userId = string.Concat(dicJSon["uid"]);
                                info.nickName = string.Concat(dicJSon["nickname"]);
                                info.score = string.Concat(dicJSon["score"]);
                                info.rank = int.Parse(string.Concat(dicJSon["rank"]));
                                competitionData.otherRankInfos[index] = info;
                                index++;
                            }
                        } catch {
                            Debug.Log("allRankJson error.");
                        }
                    }
                    if (callback != null) {
                        if(competitionData == null)
                            Debug.Log("competitionData null");
                        else if(competitionData.otherRankInfos == null)
                            Debug.Log("competitionData.otherRankInfos null");
                        else
                            Debug.Log("competitionData.otherRankInfos : " + competitionData.otherRankInfos.Length);
                        callback(competitionData);
                    }
                } else {
                    if (callback != null) {
                        callback(null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The score is baseScore scaled by the summed bonuses and floored: baseScore 200 with expAdd
    /// 0.5, petAdd 0.25 and vipAdd 0 gives floor(200 × 1.75) = 350.
    /// </summary>
    public void addCompetitionData(GetCompetitionDataCallback _comptitionCallback, float expAdd, float petAdd, float vipAdd, Dictionary<string, System.Object> param = null) {
        onCallbackForUpload = _comptitionCallback;
        float run = DynamicData.RunDistance;
        float baseScore = GameDataManager.getVali(G_DataType.DT_BESCO);
        int score = Mathf.FloorToInt(baseScore * (1f + expAdd + petAdd + vipAdd));
        if(param == null)
        {
            param = new Dictionary<string, object>();
        }
        // These keys are added to the caller's dictionary, which is changed in place;
        // Dictionary.Add throws if it already holds any of them.
        param.Add("baseScore", baseScore);
        param.Add("expAdd", expAdd);
        param.Add("petAdd", petAdd);
        param.Add("vipAdd", vipAdd);
        param.Add("distance", run );
        param.Add("totalScore", score);
        param.Add("totalTime", Mathf.FloorToInt(DynamicData.RunTime));
        string dataStr = MiniJSON.Json.Serialize(param);
        Debug.Log("addCompetitionData");
        if (mJavaClass != null) {
            mJavaClass.CallStatic("addScoreT", dataStr, "Zhengbasai", "onGotRankDataAfterUpload");
        }
    }

    /// <summary>
    /// Passing isOnlyRank as true keeps the id, title, time and image from the last full fetch.
    /// </summary>
    private void onGotRankDataAfterUpload(string data) {
        Debug.Log("onGotRankDataAfterUpload");
        parseCompetitionData(data,onCallbackForUpload,true);
    }

}
