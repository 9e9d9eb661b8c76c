/// <summary>
/// 存档里选中的元素（角色、宠物），值为G_DataType里同一项的编号
/// </summary>
public enum ElementTypeList
{
    /// <summary>
    /// These values follow G_DataType's constants and change when those change.
    /// </summary>
    SELECTED_ROLE = G_DataType.Role_Id,
    SELECTED_PRT = G_DataType.Pet_ID,
}
