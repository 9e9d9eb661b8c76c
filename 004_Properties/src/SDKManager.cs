/*
 * Chooses the channel SDK from scriptDefineSymbol, a string set on the component, and exposes it
 * as sdkInstance. Awake registers the singleton, keeps it across scenes and records the symbol in
 * GameDataManager. Initialize must then be called: it maps the lower-cased symbol to an SDKType
 * and a GameChannel, builds the instance through SDKFactory and runs its Init on Android only.
 * Until then sdkInstance is null, so RankManager's score submissions depend on Initialize having
 * run.
 */
using UnityEngine;

/// <summary>
/// SDK管理类
/// SDK选择
/// 主要几个属性受到ScriptDefinSymbols控制
/// </summary>
public class SDKManager : MonoBehaviour
{
		public static SDKManager instance;
		public static SDKManager Instance {
				get {
						if (instance == null) {
								// When accessed before Awake, lazily finds the component on a
								// GameObject named "SDKManager" and repeats Awake's
								// GameDataManager setup.
								instance = GameObject.Find ("SDKManager").GetComponent <SDKManager> ();
								GameDataManager.Initialize ();
								GameDataManager.setVal (G_DataType.ScriptDefineSymbols, instance.scriptDefineSymbol);
						}
						return instance;
				}
		}
	/// <summary>
	/// 控制SDK中的平台信息
	/// </summary>
		public SDKInstance sdkInstance;
		/// <summary>
		/// 标示当前SDK用类型
		/// </summary>
		public SDKType type;
		/// <summary>
		/// Unity3d的宏
		/// 使用宏(不同渠道打包使用不同宏)
		/// 1.Edit -> Project Settings -> Player -> Scripting Define Symbols

		/// 2.
		/// 不同的宏(对于同一个SDK在服务器上的渠道号可能不同)
		/// 宏与GameChannel.cs中的GameChannel对应的关系
		/// baidu	GameChannel.BAIDU
		/// wandoujia	GameChannel.WanDouJia
		/// qihoo	GameChannel.QiHu
		/// tecent	GameChannel.QQ
		/// </summary>
		public string scriptDefineSymbol;
		public bool lowDevice = false;
		/// <summary>
		/// 初始化程序
		/// </summary>
		void Awake ()
		{
				DontDestroyOnLoad (this.gameObject);
				instance = this;
				GameDataManager.Initialize ();
				GameDataManager.setVal (G_DataType.ScriptDefineSymbols, instance.scriptDefineSymbol);
		}
		/// <summary>
		/// 0. 记录宏
		/// 1. 返回SDKInstance
		/// </summary>
		public void Initialize ()
		{
				SDKFactory factory = new SDKFactory ();
				Debug.LogError ("scriptDefineSymbol==="+scriptDefineSymbol);
				// Matching is case-insensitive, and several symbols share an SDKType while
				// recording different GameChannels. "uuc", "cmmm", "pure" and unknown symbols use
				// the component's type field instead of a fixed type.
				switch (scriptDefineSymbol.ToLower ()) {
				case "baidu":
					sdkInstance = factory.CreateSDKInstance (SDKType.Baidu);
					GameDataManager.setCurrentChannel (GameChannel.BAIDU);
					break;
				case "baidu2":
						sdkInstance = factory.CreateSDKInstance (SDKType.Baidu);
						GameDataManager.setCurrentChannel (GameChannel.BAIDU2);
						break;
				case "wandoujia":
						sdkInstance = factory.CreateSDKInstance (SDKType.WanDouJia);
						GameDataManager.setCurrentChannel (GameChannel.WanDouJia);
						break;
				case "qihoo":
						sdkInstance = factory.CreateSDKInstance (SDKType.Qihoo);
						GameDataManager.setCurrentChannel (GameChannel.QiHu);
						break;
				case "tecent":
				case "tencent":
						sdkInstance = factory.CreateSDKInstance (SDKType.QQ);
						GameDataManager.setCurrentChannel (GameChannel.QQ);
						break;
			case "qq":
				sdkInstance = factory.CreateSDKInstance (SDKType.QQ);
				GameDataManager.setCurrentChannel (GameChannel.QQ2);
				break;
		case "letv":
			sdkInstance = factory.CreateSDKInstance (SDKType.LeTV);
			GameDataManager.setCurrentChannel (GameChannel.LETV);
			break;
		case "uuc":
			sdkInstance = factory.CreateSDKInstance (type);
			GameDataManager.setCurrentChannel (GameChannel.UUC);
			break;
				case "cmmm":
						sdkInstance = factory.CreateSDKInstance (type);
						GameDataManager.setCurrentChannel (GameChannel.CM);
						break;
				case "pps":
						sdkInstance = factory.CreateSDKInstance (SDKType.PPS);
						GameDataManager.setCurrentChannel (GameChannel.PPS);
						break;
				case "pure":
						sdkInstance = factory.CreateSDKInstance (type);
						GameDataManager.setCurrentChannel (GameChannel.Pure);
						break;
				case "anzhi":
						sdkInstance = factory.CreateSDKInstance (SDKType.AnZhi);
						GameDataManager.setCurrentChannel (GameChannel.Anzhi);
						break;
		case "momo":
			sdkInstance = factory.CreateSDKInstance (SDKType.Momo);
			GameDataManager.setCurrentChannel (GameChannel.Momo);
			break;
				default:
						sdkInstance = factory.CreateSDKInstance (type);
						GameDataManager.setCurrentChannel (GameChannel.no_channel);
						break;
				}
		// Most Init overrides create AndroidJavaClass objects, so other platforms skip Init and
		// keep the instance unbound.
		if (Application.platform == RuntimePlatform.Android) {
			sdkInstance.Init ();
		}
		}
}
