///
/// 角色动作事件行为
///

public enum AnimatorEventType {
    /// <summary>
    /// Values are implicit from declaration order starting at 0. Inserting an entry renumbers every
    /// later one, which changes any stored or serialized number.
    /// </summary>
    Turn_Left,              //左转弯
	Turn_Right,             //右转弯
	Jump,                   //跳跃、长摇
	HighJump,               //长跳
	Roll,                   //滚动
	Hurt,                   //受伤
	Dead,                   //死亡
	Resurrection,           //复活，松鼠跳
	SpeedChange,            //加速
	Rise_To_Air,            //弹跳，弹起动画
	Fall_To_Ground,         //落地
	Use_Skill,              //使用技能
	Pet_Idle,               //宠物待机
	Role_Idle,              //角色待机
	Need_Pet,               //请求宠物支援
	Mission_Success,        //成功动作
	Mission_Failed,         //失败动作
    HitEnemy,               //攻击敌人动作
    RollLoop,               //滚动循环
}
