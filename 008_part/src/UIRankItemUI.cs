/*
 * Fills one rank-list row from an ActivityRankItem, showing dashes for null, and keeps the bound
 * item so the challenge handler can pass it to UICompetitionPanel.instance.
 */
using UnityEngine;

public class UIRankItemUI : MonoBehaviour
{
    public UILabel labNickName;

    public UILabel labAttack;

    public UILabel labScore;

    public UILabel labRank;

    public UISprite spAvatar;

    private ActivityRankItem mBindData;

    public void BindData(ActivityRankItem item)
    {
        // Stored before the null check, so OnChanllenge forwards whatever was last bound, even
        // null.
        mBindData = item;
        if (item == null)
        {
            labNickName.text = "-";
            labAttack.text = "-";
            labScore.text = "-";
            labRank.text = "-";
        }
        else
        {
            labNickName.text = item.nickName;
            // The player's own entry shows the current role's live FightValue instead of the
            // listed attack.
            labAttack.text = "" + (item.isMine ? RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).FightValue : item.attack);
            labScore.text = "" + item.score;
            labRank.text = item.rank == 99999999 ? "暂无" : "" + item.rank;
			if(spAvatar != null)
			{
				spAvatar.spriteName = UIAvatarManager.GetAvatar(item.avatarId).spriteName;
                spAvatar.MakePixelPerfect();
            }
        }
    }

    public void OnChanllenge()
    {
        UICompetitionPanel.instance.OnChanllenge(mBindData);
    }
}
