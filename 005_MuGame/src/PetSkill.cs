/*
 * Serializable pet skill settings with a usable flag persisted through PlayerUtils under a key
 * built from m_Id, stored as "u_1" or "u_0"; every IsUsable set saves at once.
 */
using UnityEngine;

[System.Serializable]
public class PetSkill
{
	[System.NonSerialized]
	private bool isUsable = false;

	public bool IsUsable
	{
		get { return isUsable; }
		set 
		{ 
			isUsable = value;
			Save();
		}
	}

	private void Save()
	{
		PlayerUtils.Save("skill_useable_" + m_Id, isUsable ? "u_1" : "u_0");
	}

	public void Init()
	{
		string savedResult = "";
		savedResult = PlayerUtils.GetString ("skill_useable_" + m_Id, "u_0");
		// Goes through the setter, so loading also writes the value back; a missing key reads as
		// unusable.
		IsUsable = savedResult == "u_1";
	}

	public int 		m_Id 					= 0;
	public string 	m_Name 					= "技能名称";
	public string 	m_Description			= "收集场景中的金币";

	public float    m_InitCD				= 20f;
	public float    m_CDDecrement			= 3f;
	public float    m_Duration				= 5f;

	public string 	skillSpriteName			= "cw_fangda";
	public int priceInDiamond=20;
}
