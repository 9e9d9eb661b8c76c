/// <summary>
/// 资源异步加载完毕触发回调方法
/// </summary>
public delegate void OnAssetLoaded();
