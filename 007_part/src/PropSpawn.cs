using UnityEngine;

/// <summary>
/// 赛道上的道具（磁铁、护盾……）：角色碰到时获得，持续一段时间
/// </summary>
public class PropSpawn : SpawnBase
{
    public PropSpawnType propType = PropSpawnType.Magnet;
    public float duration = 10f;

    public void GetProp(CharacterControl characterCtrl)
    {
        SkillControl skillCtrl = characterCtrl.GetComponent<SkillControl>();
        if (skillCtrl != null)
        {
            if (propType == PropSpawnType.Magnet)
                skillCtrl.UseMagnet(duration);
            else if (propType == PropSpawnType.Shield)
                skillCtrl.UseShield(duration);
        }
        GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterGetPropEvent(characterCtrl, propType, duration));
        SpawnManager.Instance.AddObjectToPool(gameObject);
    }
}
