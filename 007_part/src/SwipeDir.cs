///
/// 手势滑动方向
///

public enum SwipeDir  {
	/// <summary>
	/// None is last, at 4, so default(SwipeDir) is Up, not None.
	/// </summary>
	Up,                 //向上滑动
	Down,               //向下滑动
	Left,               //向左滑动
	Right,              //向右滑动
	None,               //不滑动
}
