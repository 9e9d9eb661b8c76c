/*
 * Maps an SDKType to a new SDKInstance subclass; types without a case get the base SDKInstance
 * with its shared default behaviour.
 */
using System;

/// <summary>
/// 创建SDK工厂类
/// </summary>
public class SDKFactory
{

		/// <summary>
		/// Create the SDK instance.
		/// </summary>
		/// <param name="type">Type.</param>
		public SDKInstance CreateSDKInstance (SDKType type)
		{
				SDKInstance instance = null;
				switch (type) {
				case SDKType.Qihoo:
						instance = new QihooSDKInstance ();
						break;
				case SDKType.Baidu:
						instance = new BaiduSDKInstance ();
						break;
				case SDKType.WanDouJia:
						instance = new WandoujiaSDKInstance ();
						break;
				case SDKType.QQ:
						instance = new QQSDKInstance ();
						break;
				case SDKType.PPS:
						instance = new PPSSDKInstance ();
						break;
				case SDKType.AnZhi:
						instance = new AnZhiSDKInstance ();
						break;
				case SDKType.Momo:
						instance = new MomoSDKInstance ();
						break;
				case SDKType.LeTV:
					instance = new LeTVSDKInstance ();
					break;
				// The base class's Init, SubmitScore and ShowRank route through AldeniaManager, so
				// this fallback still has working defaults.
				default:
						instance = new SDKInstance ();
						break;
				}
		return instance;

		}
}
