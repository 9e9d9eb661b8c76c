/// <summary>
/// 角色碰到障碍的动作类型
/// </summary>
public enum PlayerAction
{
	/// <summary>
	/// Members carry no explicit values, so SwipeRight is 0 and the default.
	/// </summary>
	SwipeRight,
	ShowFog,
    ForbidSkill,
	CanUseSkill,
	TestPet,
	ChangeMoveDirect,
	StopAndDefense,
	ChangeHorizen,
	CreateGameObject,
    RollTillStop,
    StopRoll,
    DecreaseNPCDistance,
    ChangeSkyboxMat,
    ShowPetBossCg,
    EnterPauseTime,
}
