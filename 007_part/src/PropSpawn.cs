/*
 * A track pickup that stores and restores its transform, ID, duration and sphere radius through
 * PropSpawnInfo. When a character touches it, GetProp applies the effect, announces the pickup and
 * returns the object to SpawnManager's pool.
 */
using UnityEngine;

/// <summary>
/// 赛道上的道具（磁铁、护盾……）：角色碰到时获得，持续一段时间
/// </summary>
public class PropSpawn : SpawnBase
{
    public PropSpawnType propType = PropSpawnType.Magnet;
    public float duration = 10f;

    public PropSpawnInfo Serialize()
    {
        PropSpawnInfo info = new PropSpawnInfo();
        info.localPosition = transform.localPosition;
        info.localRotation = transform.localRotation;
        info.localScale = transform.localScale;
        info.spawnID = spawnID;
        info.duration = duration;
        // The radius is only recorded when a SphereCollider exists; otherwise the info keeps its
        // default.
        SphereCollider sphere = GetComponent<SphereCollider>();
        if (sphere != null)
            info.colliderRadius = sphere.radius;
        return info;
    }

    /// <summary>
    /// 按障碍物组里记下的数据摆放
    /// </summary>
    public void DeSerialize(PropSpawnInfo info)
    {
        transform.localPosition = info.localPosition;
        transform.localRotation = info.localRotation;
        transform.localScale = info.localScale;
        spawnID = info.spawnID;
        duration = info.duration;
        SphereCollider sphere = GetComponent<SphereCollider>();
        if (sphere != null)
            sphere.radius = info.colliderRadius;
    }

    public void GetProp(CharacterControl characterCtrl)
    {
        SkillControl skillCtrl = characterCtrl.GetComponent<SkillControl>();
        if (skillCtrl != null)
        {
            // Magnet and shield need a SkillControl; the pet and weapon pickups below fire events
            // regardless.
            if (propType == PropSpawnType.Magnet)
                skillCtrl.UseMagnet(duration);
            else if (propType == PropSpawnType.Shield)
                skillCtrl.UseShield(duration);
        }
        if (propType == PropSpawnType.PetItem)
            GameEventDispatcher.dispatcherEvent(this, new PickUpPetEvent(0));
        else if (propType == PropSpawnType.weaponItem)
            GameEventDispatcher.dispatcherEvent(this, new PickUpWeaponEvent(GameDataManager.getCurrentRoleId() - 100 + (int)ItemID.炮台1));
        GameEventDispatcher.dispatcherEvent(characterCtrl, new CharacterGetPropEvent(characterCtrl, propType, duration));
        // Pooling comes after the events, so listeners still get a live object.
        SpawnManager.Instance.AddObjectToPool(gameObject);
    }
}
