using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于和服务器数据交互的方法
/// </summary>
public static class SDKUtils
{
	/// <summary>
	/// 从Dictionary中获取int值
	/// </summary>
	/// <returns>如果未能转换成功则返回默认值</returns>
	/// <param name="data">数据源</param>
	/// <param name="key">要获取值的key值</param>
	/// <param name="defaultVal">默认值</param>
	public static int GetVal (this Dictionary<string, object> data, string key, int defaultVal)
	{
		// A missing key returns the default without logging. A value that fails to parse, or a
		// null value, is logged and also returns the default.
		int reVal = defaultVal;
		try {
			if (data.ContainsKey (key)) {
				reVal = int.Parse (data [key].ToString ());
			}
			return reVal;
		} catch {
			Log.d ("从字典中获取" + key + "键值(int)失败");
		}
		return defaultVal;
	}
	/// <summary>
	/// 从Dictionary中获取float值
	/// </summary>
	/// <returns>如果未能转换成功则返回默认值</returns>
	/// <param name="data">数据源</param>
	/// <param name="key">要获取值的key值</param>
	/// <param name="defaultVal">默认值</param>
	public static float GetVal (this Dictionary<string, object> data, string key, float defaultVal)
	{
		float reVal = defaultVal;
		try {
			if (data.ContainsKey (key)) {
				// float.Parse uses the current culture, so the accepted decimal separator depends
				// on the device.
				reVal = float.Parse (data [key].ToString ());
			}
			return reVal;
		} catch {
			Log.d ("从字典中获取" + key + "键值(float)失败");
		}
		return defaultVal;
	}
	/// <summary>
	/// 从Dictionary中获取string值
	/// </summary>
	/// <returns>如果未能获取成功则返回默认值</returns>
	/// <param name="data">数据源</param>
	/// <param name="key">要获取值的key值</param>
	/// <param name="defaultVal">默认值</param>
	public static string GetVal (this Dictionary<string, object> data, string key, string defaultVal)
	{
		string reVal = defaultVal;
		try {
			if (data.ContainsKey (key)) {
				reVal = data [key].ToString ();
			}
			return reVal;
		} catch {
			Log.d ("从字典中获取" + key + "键值(string)失败");
		}
		return defaultVal;
	}
	/// <summary>
	/// 从Dictionary中获取object值
	/// </summary>
	/// <returns>如果未能转换成功则返回默认值</returns>
	/// <param name="data">数据源</param>
	/// <param name="key">要获取值的key值</param>
	/// <param name="defaultVal">默认值</param>
	public static T GetVal<T> (this Dictionary<string, object> data, string key,T defaultVal)
	{
		T reVal = defaultVal;
		try {
			if (data.ContainsKey (key)) {
				// This is a cast, not a conversion. A value stored as a different numeric type
				// throws and returns the default.
				reVal = (T)data [key];
			}
			return reVal;
		} catch {
			Log.d ("从字典中获取" + key + "键值(object)失败");
		}
		return defaultVal;
	}
	/// <summary>
	/// 输出Dictionary中的数据
	/// </summary>
	/// <param name="data">数据源</param>
	public static void Print (this Dictionary<string, object> data)
	{
		foreach (string key in data.Keys) {
			// A null value throws here, and nothing in this method catches it.
			Debug.Log (key + " => " + data [key].ToString ());
		}
	}
}
