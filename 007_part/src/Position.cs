///
/// 物体当前位置
///

public enum Position  {
	/// <summary>
	/// Middle is listed first, so it is 0 and the default.
	/// </summary>
	Middle,
	Left,
	Right,
}
