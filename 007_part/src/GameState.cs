///
/// 游戏状态
///

public enum GameState  {
	/// <summary>
	/// None is 0, so a newly created state field starts as None.
	/// </summary>
	None,               //无
	Start,              //开始
	Pause,              //暂停
	Running,            //正常运行
	Die,                //游戏结束
	Resume,             //恢复
    LevelComplete,      //过关
}
