/// <summary>
/// 宠物UIDowloadEvent:用于主UI的同步更新
/// </summary>
public class PetUIDowloadEvent : GameEvent
{
	public const string Tag = "PetUIDowloadEvent";
	/// <summary>
	/// Id of the pet whose download state the main UI should sync.
	/// </summary>
	public int petId;
	
	public PetUIDowloadEvent(int petid) : base(Tag)
	{
		petId = petid;
	}
}
