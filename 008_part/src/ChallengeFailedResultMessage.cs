/// <summary>
/// 关卡挑战失败时的信息
/// </summary>
public class ChallengeFailedResultMessage
{
    //达到的目标点数
    public int targetPoint;
}
