/// <summary>
/// 购买记录所属的模块
/// </summary>
public enum ModId
{
    RolePro = 1,
}
