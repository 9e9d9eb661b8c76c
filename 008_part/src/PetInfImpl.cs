/// <summary>
/// 宠物回调的实现: 与默认实现相同
/// </summary>
public class PetInfImpl : MuGame.DefaultPetInfImpl
{
}
