/// <summary>
/// FoodPack resolves a pet food from an item id through PetManager when constructed and pairs it
/// with a count; PetEvolutionData holds an evolution level with its required pet level and count.
/// </summary>
public class FoodPack
{
    public FoodPack(int foodItemId, int count)
    {
        mFood = PetManager.SharedPetManager().GetPetFoodByItemId(foodItemId);
        mCount = count;
    }
    public PetFood mFood = null;
    public int mCount = 0;
}

public class PetEvolutionData
{
    public int m_EvolutionLevel;	// 可以进化到的等级
    public int m_RequiredLevel;		// 进化需要的宠物等级
    public int m_RequiredCount;		// 进化需要的宠物数量

    public PetEvolutionData(int evoLevel, int requiredLevel, int requiredCount)
    {
        m_EvolutionLevel = evoLevel;
        m_RequiredLevel = requiredLevel;
        m_RequiredCount = requiredCount;
    }
}
