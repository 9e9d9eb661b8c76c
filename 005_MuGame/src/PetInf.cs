/*
 * Defines the pet item ids, pay reasons, display states, egg types and evolution and feeding
 * result codes that the pet code passes around. The PetInf interface is the set of calls pet code
 * makes outward: adding coins or diamonds, starting a payment with a completion callback, showing
 * notices, reading skill names and cooldowns, playing draw sounds and announcing the selected pet.
 */
using UnityEngine;

public enum PetItemID : int{
	PetXiaobai = 30,
	Pet1 = 31,
	Pet2 = 32,
	Pet3 = 33,
	PetMax = 49,
	PetNet = 70,
	Fish1 = 71,
	Fish2 = 72,
	Fish3 = 73,
	Fish4 = 74,
	Fish5 = 75,
	Fish6 = 76,
}

// 宠物购买消耗类型
public enum PetPayReason : int{
	None = 0,
	Buy_Food_1,
	Buy_Food_2,
	Buy_Pet_Net,
	Evolue_Pet,
	Evolue_Pet_Super,
	Buy_Egg_Normal,
	Buy_Egg_Super,
}

// 宠物显示状态
public enum PetState : int{
	UI = 0,
	CG,
	Game,
}

// 蛋的类型
public enum EggType : int{
	Normal = 0,
	Advanced,
}

public interface PetInf {
	void AddCoin();
	void AddDiamond();

	// PetPayReason: 支付的原因
	// itemID 要买的物品的物品ID
	void StartPay(PetPayReason reason,int itemId, int num, CallBack_Void callBack);

	void ShowNoticeUI(string message, int itemId, int depth);
	//< 获取技能的名字
	string GetSkillName(int petId);
	float GetSkillCDTime(int petid,int evoLevel);
	// < 播放十连抽开始音效
	void PlayTenChouStart();
	// < 播放单抽开始音效
	void PlayDanChouEnd();

	// 广播选中宠物的状态
	void PlaySelectPet(int petId);
}

// 宠物进化结果
public enum EvoResult : int{
	InsufficientPet = 0,//碎片不足
	NonQualified,//不满足等级
	Success,//成功
}

// 喂食结果
public enum FeedResult : int{
	InsufficientFood = 0,//食物不足
	ReachToMaxLevel,//已经达到等级上限
	EvoLimited,//到达进化限制
	Success,//喂食成功
}
