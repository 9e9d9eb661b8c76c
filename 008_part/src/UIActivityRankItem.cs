/*
 * Fills one leaderboard row from an ActivityRankItem: a highlight for the player's own row, the
 * rank as a sprite or as text, score, nickname, avatar, and a score label chosen by the current
 * match type.
 */
using UnityEngine;

public class UIActivityRankItem : MonoBehaviour
{
	public UISprite spAvatar;
	public UISprite spRank;
	//最终等级很大则启用这个名次设标签
	public UISprite spRankForText;
	public UILabel labRank;
	public UILabel labNickName;
	public UILabel labAttack;
	public UISprite spAvatarBg;
	public UILabel tag;

	public void BindData(ActivityRankItem item)
	{
		if (item.isMine) {
			spAvatarBg.spriteName = "xztx_xuanzhong";
		} else {
			spAvatarBg.spriteName = "spgift_mubiao_bg";
		}

		// Ranks 1 to 3 use a sprite named from the rank, such as ph_2; higher ranks show the
		// number as text.
		if (item.rank > 3) {
			spRankForText.gameObject.SetActive(true);
			labRank.text = item.rank + "";
			spRank.gameObject.SetActive(false);
		} else {
			spRankForText.gameObject.SetActive(false);
			spRank.gameObject.SetActive(true);
			spRank.spriteName = "ph_" + item.rank;
		}
		labAttack.text = item.score + "";
		labNickName.text = item.nickName;
		spAvatar.spriteName = UIAvatarManager.GetAvatar(item.avatarId).spriteName;
		spAvatar.MakePixelPerfect ();
		// Other match types leave the tag text unchanged.
		if (tag != null){
			switch(MonsterTypeManager.instance.GetMonsterModelType()){
			case MonsterModelType.话费赛:
				tag.text = "话费:";
				break;
			case MonsterModelType.钻石赛:
				tag.text = "钻石:";
				break;
			}
		}
	}
}
