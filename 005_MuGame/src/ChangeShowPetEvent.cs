/// <summary>
/// 改变上船揪出的宠物事件
/// </summary>
public class ChangeShowPetEvent : GameEvent
{
	/// <summary>
	/// Event name; CheckPetUI.OnClose dispatches this when the on-boat state changed.
	/// </summary>
	public const string Name = "CHANGE_SHOW_PET_EVT";
	public ChangeShowPetEvent() : base(Name)
	{}
}
