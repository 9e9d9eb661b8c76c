///
/// 地面类型
///

public enum GroundType {
    /// <summary>
    /// Normal is 0, so an unassigned field of this type holds Normal.
    /// </summary>
    Normal,                             //普通地面
    IsLoading,                          //加载地面
    Rainbow,                            //Rainbow
    Boss,                               //BossBG
    Tutorial,                           //教程
    PetBoss,                            //petBoss
}
