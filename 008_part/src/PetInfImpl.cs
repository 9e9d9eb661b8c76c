/// <summary>
/// 宠物回调的实现: 计费走支付, 技能名取自配置, 其余与默认实现相同
/// </summary>
public class PetInfImpl : MuGame.DefaultPetInfImpl, PetInf
{
    /// <summary>
    /// new hides the base method, so calls through PetInf reach this one. It calls callBack only
    /// when the payment succeeds.
    /// </summary>
    public new void StartPay(PetPayReason reason, int itemId, int num, CallBack_Void callBack)
    {
        PaymentManager.instance.StartBuyItem(-1, itemId, num, (result, cid, count) => { if (result) callBack(); });
    }

    public new string GetSkillName(int skillId)
    {
        // Uses the m_Name of the first skill whose m_Id matches.
        return System.Array.Find(PetManager.SharedPetManager().m_PetConfigs.m_PetSkillArr, s => s.m_Id == skillId).m_Name;
    }
}
