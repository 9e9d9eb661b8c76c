using UnityEngine;

//模型类型
public enum ModelType : int {
	UI = 1,
	GAME = 2,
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
