/// <summary>
/// 生成NPC的位置
/// </summary>
public enum NPCAutomPos
{
    /// <summary>
    /// Pet is 0, so an unassigned field of this type holds Pet.
    /// </summary>
    Pet,
    Role,
}
