/*
 * Game hooks that OpenEggUI calls for each draw type, to build the model, and when payment fails.
 */
using UnityEngine;

/// <summary>
/// 开蛋界面需要游戏提供的功能
/// </summary>
public interface OpenEggInf
{
    void PlayOneShot();

    void PlaySuper();

    GameObject GetShowModel(OpenEggFrom from, int itemId, Transform container);

    void ShowShop();
}
