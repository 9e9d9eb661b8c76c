/// <summary>
/// 宠物Boss贝利亚的移动：与哥尔赞一样在玩家前方保持距离
/// </summary>
public class BossBelizalMoveCtrl : BossGolzaMoveCtrl
{
}
