/// <summary>
/// 开蛋(神秘探险)的来源；选择难度界面也用它记录从哪里进入
/// </summary>
public enum OpenEggFrom
{
    /// <summary>
    /// none is 0, and the following members count up from 1 to NewTower at 10.
    /// </summary>
    none,
    OpenEggFrom_Normal,
    OpenEggFrom_Weapon,
    OpenEggFrom_Equit,
    OpenEggFrom_Pet,
    OpenEggFrom_RoleWeapon,
    game,
    RolesUI,
    Activity,
    Endless,
    NewTower,

    //展示模型时的名字
    Weapon = OpenEggFrom_Weapon,
    /// <summary>
    /// Aliases share values with their targets, so a switch cannot list both names, and
    /// Enum.ToString may print either name.
    /// </summary>
    Equipment = OpenEggFrom_Equit,
    Pet = OpenEggFrom_Pet,
    RoleWeapon = OpenEggFrom_RoleWeapon,

    //各界面的入口
    Select_Equipment = OpenEggFrom_Equit,
    宠物界面 = OpenEggFrom_Pet,
    PetView_TurnBnt = OpenEggFrom_Pet,
    Lack_Of_Petfragment = OpenEggFrom_Pet,
    武器界面 = OpenEggFrom_RoleWeapon,

    activity = Activity,
    TowerEndless = NewTower,
}
