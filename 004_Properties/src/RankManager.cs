/*
 * Keeps the player's daily best score and distance, and the all-time bests, in PlayerUtils
 * storage. It reports what share of players the latest run beat, and it loads the server
 * leaderboard into public fields. Start reads the daily values and resets them when the stored day
 * changes; SaveScore and SaveDistance then compare each new run against them.
 * HandlePlayerScoreOnDie stores the callback and detail text that onGotBeatOver later reuses.
 * GetGameRank clears the rank fields and passes onGotRankInfo to the SDK, which fills overTime,
 * userCount, imageUrl, mUserInfo and rankUsersInfo before calling back. Scores are submitted
 * through SDKManager.instance.sdkInstance, so SDKManager must be initialized first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using MiniJSON;

/// <summary>
/// 排行榜管理类.
/// </summary>
public class RankManager : MonoBehaviour
{
		public static RankManager instance;

		/// <summary>
		/// Mirrors the encoded "highestScore" key; Read and SaveScore keep it in step, and
		/// HandlePlayerScoreOnGameOver compares against it.
		/// </summary>
		public int highestScore = 0;//玩家最高分
		public int highestDistance = 0;//玩家最大路程
	
		public AldeniaManager aldeniaManger;//AldeniaManager实例
	
		public static int MaxRank = 10;//最多显示的排行榜名次
	
		public string overTime = "";//排行榜持续时间
		public string userCount = "";//排行榜玩家总数
		public string imageUrl = "";//排行榜图片地址

		/// <summary>
		/// Replaced by a new empty object on each GetGameRank and filled only when the reply
		/// contains "myrank".
		/// </summary>
		public AldeniaUserInfo mUserInfo;//玩家信息实体类
		/// <summary>
		/// Null until a reply with a non-empty "rank" list arrives; if parsing an entry fails, that
		/// slot and all later ones stay null.
		/// </summary>
		public AldeniaUserInfo[] rankUsersInfo;//排行榜玩家信息array

		/// <summary>
		/// 得分回调.
		/// </summary>
		/// <param name="info">Info.</param>
		public delegate void OnHandlePlayerScoreOnDieCallback (string info);
		//得分回调接口.
		private OnHandlePlayerScoreOnDieCallback handleScoreCallback;
		//玩家信息
		private string detail = "";
		/// <summary>
		/// 服务器回调.
		/// </summary>
		public delegate void OnServiceCallback ();
		//排行榜回调接口
		private OnServiceCallback getGameRankCallback;

		#region unity mono

		void Awake ()
		{
				instance = this;
		}
	
		void Start ()
		{
				DontDestroyOnLoad (gameObject);	
				aldeniaManger = AldeniaManager.instance;
				Read ();
		}

		/// <summary>
		/// 读取玩家本地最大得分和路程.
		/// </summary>
		void Read ()
		{
				// Resets the daily values when the stored day of month differs from today's, or on
				// first run, when the missing key yields -1. For example, stored 14 and today 15
				// sets both bests back to encoded "0".
				if (PlayerUtils.GetInt ("highestScoreDay", -1) != System.DateTime.Now.Day) {
						PlayerUtils.Save ("highestScoreDay", System.DateTime.Now.Day);
						PlayerUtils.Save ("highestScore", MD5Code.Encode("0"));
						PlayerUtils.Save ("highestDistance", MD5Code.Encode("0"));
				}
				// Values are written with MD5Code.Encode and read back with MD5Code.Decode, and
				// the decoded text must parse as an int or int.Parse throws.
				highestScore = int.Parse (MD5Code.Decode(PlayerUtils.GetString ("highestScore", MD5Code.Encode("0"))));
				highestDistance = int.Parse (MD5Code.Decode(PlayerUtils.GetString ("highestDistance", MD5Code.Encode("0"))));
		}
#endregion

		#region 本地设置最高分

		/// <summary>
		/// 玩家死后保存最大得分
		/// </summary>
		/// <returns><c>true</c>, if score was saved, <c>false</c> otherwise.</returns>
		/// <param name="score">Score.</param>
		public bool SaveScore (int score)
		{
				// Reads the stored daily best rather than the field and returns true only for a
				// strictly higher score. MaxScore is raised in both branches. For example, with a
				// stored 500 and MaxScore 800, a score of 600 returns true and leaves MaxScore at
				// 800, while 900 would raise both.
				int highestScore = int.Parse(MD5Code.Decode(PlayerUtils.GetString ("highestScore", MD5Code.Encode("0"))));
				Debug.Log ("SaveScore: highestScore:"+highestScore + " new Score:"+score);
				if (score > highestScore) {
						Debug.Log ("New Record: " + score);
						PlayerUtils.Save ("highestScoreDay", System.DateTime.Now.Day);
						PlayerUtils.Save ("highestScore", MD5Code.Encode(score.ToString()));
						this.highestScore = score;
						if (score > MaxScore) {
								MaxScore = score;
						}
						return true;
				} else {
						if (score > MaxScore) {
								MaxScore = score;
						}
						return false;
				}
		}

		/// <summary>
		/// UserDefault Key:highestScore_keep
		/// </summary>
		/// <value>The max score.</value>
		public float MaxScore {
				// Stored as a float under a separate "_keep" key that Read's daily reset never
				// touches, so it holds the best across days.
				get {
						return PlayerUtils.GetFloat ("highestScore_keep", 0);
				}
				set { PlayerUtils.Save ("highestScore_keep", value); }
		}
		/// <summary>
		/// UserDefault Key:highestDistance_keep
		/// </summary>
		/// <value>The max distance.</value>
		public float MaxDistance {
				get {
						return PlayerUtils.GetFloat ("highestDistance_keep", 0);
				}
				set { PlayerUtils.Save ("highestDistance_keep", value); }
		}

		/// <summary>
		///玩家死后保存最大路程
		/// </summary>
		/// <returns><c>true</c>, if distance was saved, <c>false</c> otherwise.</returns>
		/// <param name="dis">Dis.</param>
		public bool SaveDistance (int dis)
		{
				// Same rule as SaveScore for distance: it returns true only when dis beats the
				// stored daily best, and MaxDistance is raised in either branch.
				int highestDistance =int.Parse(MD5Code.Decode(PlayerUtils.GetString ("highestDistance", MD5Code.Encode( "0"))));
				Debug.Log ("SaveDistance: highestDistance:"+highestDistance + " new Distance:"+dis);
				if (dis > highestDistance) {
						Debug.Log ("New Record: " + dis);
						PlayerUtils.Save ("highestDistance", MD5Code.Encode(dis.ToString()));
						this.highestDistance = dis;
						if (dis > MaxDistance) {
								MaxDistance = dis;
						}
						return true;
				}else {
						if (dis > MaxDistance) {
								MaxDistance = dis;
						}
						return false;
				}
		}
		#endregion

		/// <summary>
		/// 提交分数.
		/// </summary>
		/// <param name="score">Score.</param>
		public void HandlePlayerScoreOnGameOver (int score)
		{
				// Compares with the in-memory daily best using <=, so an equal score is still
				// submitted even though SaveScore returns false for it.
				if(highestScore <= score)
				{
						//提交分数
						Debug.Log ("uploadScore:highestScore:"+ highestScore + " score:" + score);
						SaveScore (score);
						SDKManager.instance.sdkInstance.SubmitScore (score);
				}
		}
#region 接口：死亡提交分数分数.

		/// <summary>
		///	 1.判断是否有网络，每次都查
		///  2.获取当前得分 score
		///  3.调用SaveScore(score) 
		///  4.if(SaveScore(score) ==true>)提交分数
		///  * =>(无网络，还提交什么)
		///  * 返回字符串描述玩家打败全国多少玩家
		/// </summary>
		public void HandlePlayerScoreOnDie (OnHandlePlayerScoreOnDieCallback callBack = null)
		{
				// Any exception in this flow is caught and dropped, so the callback may never fire
				// after the connecting message.
				try {
						// Kept in a field so that onGotBeatOver, which runs later, reports through
						// the same callback; a null callBack silences both methods.
						this.handleScoreCallback = callBack;
						if (!aldeniaManger.aldeniaSDK.IsHaveInternet) {
								detail = "[000000]网络不通!\n无法获取您的排行信息！[-]";
								if (handleScoreCallback != null)
										handleScoreCallback (detail);
								return;
						}
						// The callback can fire twice: once with this connecting message and once
						// with the result.
						detail = "[000000]网络连接中...[-]";
						if (handleScoreCallback != null)
								handleScoreCallback (detail);
						int score = (int)DynamicData.RunScore;
						int distance = 0;
						// When RunDistance is zero or negative, the distance falls back to the
						// value GameDataManager holds for G_DataType.Distance.
						if (DynamicData.RunDistance > 0) {
								distance = (int)DynamicData.RunDistance;
						} else {
								distance = (int)GameDataManager.getValf (G_DataType.Distance);
						}
						SaveDistance (distance);
						// A new daily record asks the SDK for a server-side figure through
						// getBeatRat. Otherwise getBeatInfo estimates it locally, and the result
						// is shown with two decimals, e.g. 37.5 becomes "37.50".
						if (SaveScore (score)) {
								AldeniaManager.instance.aldeniaSDK.getBeatRat (score);
						} else {
								detail = "[000000]恭喜你成功打败全国[ff0000]" + string.Format ("{0:f2}", getBeatInfo (score)) + "%的玩家。";
								if (handleScoreCallback != null)
										handleScoreCallback (detail);
						}
				} catch (Exception e) {

				}
		

		}

		/// <summary>
		/// Gets the beat info.
		/// 分数、百分比、例子分数的对应
		/// </summary>
		/// <returns>返回百分比.</returns>
		/// <param name="score">Score.</param>
		public float getBeatInfo (int score)
		{
				// Estimates from the last values saved by setBeatInfo: points per percent equal
				// leaveScore divided by percent, and the result is score divided by that, clamped
				// to 1–100. For example, percent 50 and leaveScore 30000 give 600 per percent, so
				// a score of 12000 gives 20, 0 gives 1 and 90000 gives 100. With nothing stored,
				// each call draws new random defaults (30–94 and 20000–39999).
				float[] beatSources = new float[2];
				beatSources [0] = PlayerPrefs.GetInt ("beat_percent", UnityEngine.Random.Range (30, 95));
				beatSources [1] = PlayerPrefs.GetInt ("beat_leaveScore", UnityEngine.Random.Range (20000, 40000));
				float leavePercentScore = beatSources [1] / beatSources [0];
				return Mathf.Min (100f, Mathf.Max (1.0f, score / leavePercentScore));
		}

		/// <summary>
		/// 玩家提交分数之后callback的方法.
		/// </summary>
		/// <param name="info">Info.</param>
		public void onGotBeatOver (string info)
		{

				Debug.Log ("onGotBeatOver.");

				// Expects info in the form "percent_gap", e.g. "85%_1200". The first part is shown
				// as the beaten share and the second as the points still needed; a gap of 0 or
				// less selects the first-place message.
				if (info != null && info.Length > 0) {
						try {
								string[] beatInfos = info.Split ("_" [0]);
								if (beatInfos.Length > 0) {
										if (int.Parse (beatInfos [1]) > 0) {
												detail = "[000000]你已经超过了全国[ff0000]" + beatInfos [0] + "[-]" + "的玩家。\n距离第一名还差" + beatInfos [1] + "积分。";
										} else {
												detail = "[000000]恭喜你成功打败全国[ff0000]" + "所有玩家[-]。" + "\n成为\u7b2c\u4e00\u540d！";
								
										}
										// Saves the numbers without the "%" (85 and 1200 in the
										// example) for later getBeatInfo estimates. Any parse
										// failure in this block lands in the empty catch before
										// the callback runs.
										setBeatInfo(int.Parse(beatInfos [0].Replace ("%", "")), int.Parse (beatInfos [1]));
										Debug.Log ("handleScoreCallback:" + handleScoreCallback);
										if (handleScoreCallback != null)
												handleScoreCallback (detail);
								}
						} catch (Exception e) {
				
						}
			
				}
		}
		
		private void setBeatInfo (int percent, int leaveScore)
		{
				PlayerPrefs.SetInt ("beat_percent", percent);
				PlayerPrefs.SetInt ("beat_leaveScore", leaveScore);
		}

#endregion

		#region 接口：获取排行数据

		/// <summary>
		/// 获取游戏排行榜中玩家数据.
		/// </summary>
		/// <param name="callBack">Call back.</param>
		public void GetGameRank (OnServiceCallback  callBack)
		{
			// Clears earlier results so that a reply without "myrank" or "rank" leaves empty data
			// instead of the previous board.
			mUserInfo=new AldeniaUserInfo();
			rankUsersInfo=null;
				getGameRankCallback = callBack;
				aldeniaManger.aldeniaSDK.getGameRank(new AldeniaSDK.OnGetServiceData(onGotRankInfo));
		}

		/// <summary>
		/// 回调：获取排行榜信息之后的方法.
		/// </summary>
		/// <param name="data">Data.</param>
		public void onGotRankInfo (string data)
		{
			Debug.Log("RankManager ---------->");
			Debug.Log("onGotRankInfo----------------->");
			Debug.Log("data:"+data);

			// An empty reply returns here without calling getGameRankCallback; any other reply
			// reaches the callback at the end, even when status is not "1".
			if(data.Length==0)
				return;
				
			Dictionary<string,object> json=MiniJSON.Json.Deserialize(data) as Dictionary<string,object>;
			if(json["status"].ToString()=="1"){
				
				json=json["data"] as Dictionary<string,object>;
				
				overTime = json["time"]+"";
				Debug.Log("Over Time Seconds:"+overTime);
				int seconds=0;
				// "time" carries the seconds remaining; a value that isn't numeric leaves overTime
				// empty.
				if(int.TryParse(overTime ,out seconds)){
					
					
					overTime = GetTimeFormatStr(seconds);
					
				}else{
					overTime="";
				}
				Debug.Log("Over Time :"+overTime);
				
				
				
				try{
					
					// A missing "count" key makes the dictionary indexer throw, and the catch
					// substitutes "100000+".
					userCount = json["count"]+"";
					Debug.Log("User Count:"+userCount);
				}catch{
					userCount = "100000+";
					Debug.Log("count get error.");
				}
				
				imageUrl =json["images"].ToString();
				Debug.Log("imageUrl :"+imageUrl);
				
				Dictionary<string,object> myRankJson =json["myrank"] as Dictionary<string,object>;
				List<object > allRankJson = json["rank"] as List<object>;
				
				if(myRankJson!=null){
					mUserInfo.mySelf = true;
					mUserInfo.nickName = "我";
					mUserInfo.score = myRankJson["score"]+"";
					mUserInfo.rank = int.Parse(myRankJson["rank"]+"");
				}
				else
				{
					//如果服务器排行榜没有分数，提交游戏中的分数
					SDKManager.instance.sdkInstance.SubmitScore (highestScore);
				}
				if(allRankJson.Count>0){
					rankUsersInfo = new AldeniaUserInfo[allRankJson.Count];
					// A bad entry stops the loop; earlier entries stay filled and later slots
					// remain null.
					try{
						AldeniaUserInfo newUserInfo ;
						Dictionary<string,object> tempDictionary = null;
						for(int i=0;i<allRankJson.Count;i++){
							
							tempDictionary =allRankJson[i] as Dictionary<string,object>;
							
							newUserInfo = new AldeniaUserInfo();
							newUserInfo.userId = tempDictionary["uid"]+"";
							
							newUserInfo.nickName = tempDictionary["nickname"]+"";
							newUserInfo.score = tempDictionary["score"]+"";
							newUserInfo.rank = int.Parse(tempDictionary["rank"]+"");
							
							newUserInfo.LogShow();
							
							rankUsersInfo[i] = newUserInfo;
						}
					}catch{
						Debug.Log("allRankJson error.");
					}
				}
			}

			//回调分发
			getGameRankCallback();
		}

		/// <summary>
		/// 获得排行榜剩余时间.
		/// </summary>
		/// <returns>The time format string.</returns>
		/// <param name="time">Time.</param>
		public string GetTimeFormatStr (int time)
		{
				// Splits the seconds into whole days, hours and minutes and drops the leftover
				// seconds; for example, 90061 gives 1 day, 1 hour and 1 minute. Anything under 60
				// seconds returns an empty string.
				int day = time / 86400;
				int hour = (time - day * 86400) / 3600;
				int min = time % 3600 / 60;
				string str = "";
				if (day > 0 || hour > 0 || min > 0) {
						str = day + "天" + hour + "时" + min + "分";
				}
				return str;
		}
#endregion
}
