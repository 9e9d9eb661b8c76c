///
/// 游戏模式
///

public enum GameMode {
    /// <summary>
    /// None is 0, so an unset mode reads as None, not a real mode.
    /// </summary>
    None,
    NormalRun,                              //普通奔跑
    SplineRun,                              //曲线奔跑
    RunAndScroll,                           //双向奔跑
    Defense,                                //防御
}
