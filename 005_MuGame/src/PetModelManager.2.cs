using UnityEngine;

//模型类型
public enum ModelType : int {
	/// <summary>
	/// Values start at 1, so a zero ModelType matches no member.
	/// </summary>
	UI = 1,
	GAME = 2,
	ATLAS_MODEL = 3,
	ModelType_Menu = 4,
	Model_Pet = 5,
	Normal = 6,
	_Hall = 7,
	fly = 8,
	sceneModel = 9,
}

//主动技能
public enum EvoleType : int{
	Evolue_Normal = 1,	//主动技能
	Evolue_Suipian = 2,	//拘魂网进化
	Evolue_Level = 3,	//等级进化
}

//进化模式
public enum EvoMode : int{
	Normal = 0,//普通
	Advanced = 1,//高级
}
