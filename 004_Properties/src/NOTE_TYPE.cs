using UnityEngine;

/// <summary>
/// 发生页面
/// </summary>
public enum NOTE_FROM
{
    GET_CD_KEY = 0,
    OPEN_RANK,
    GET_RANK_DATA,
    OPEN_GAME_CENTER,
}

/// <summary>
/// 原因，没网，登录失败等等
/// </summary>
public enum NOTE_REASON
{
    /// <summary>
    /// Sole reason; as value 0 it is also the default.
    /// </summary>
    NO_NET = 0,
}
