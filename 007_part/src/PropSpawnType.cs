///
/// 道具类型
///



/// <summary>
/// 道具类型
/// </summary>
public enum PropSpawnType {
	/// <summary>
	/// Magnet is 0, and values follow order, so append new item types at the end.
	/// </summary>
	Magnet,             //磁铁
	Flyer,              //燃料
	Shield,             //骨头
    PetItem,            //宠物道具
    SkillItem,          //技能道具  
    weaponItem,         //武器道具
    petBossFrag,        //petBoss的碎片
    PushBox,            //推送的道具
}
