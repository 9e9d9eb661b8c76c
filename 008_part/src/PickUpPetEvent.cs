/// <summary>
/// A GameEvent under this class's Tag string that carries one pet id.
/// </summary>
public class PickUpPetEvent : GameEvent
{
    public const string Tag = "PickUpPetEvent";
    public int petId;

    public PickUpPetEvent(int petId) : base(Tag)
    {
        this.petId = petId;
    }
}
