/*
 * Serializable record for one beast read from config; KillReward is a reward string turned into an
 * item list by ConfigAnalyse.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KillBeastConfig 
{
    public int BeastId;
    public string BeastName;
    public string BeastIcon;
    public string BeastHurtIcon;
    public int BeastHealth;
    public string BeastQuality;
    public string KillReward;
	List<Item> rewardsList;
    public void ParseData()
    {
		rewardsList = ConfigAnalyse.ChangeStringToItems(KillReward);
    }

	public List<Item> GetBeastRewards()
	{
		// Re-parses KillReward on every call instead of reusing the last parsed list.
		ParseData ();
		return rewardsList;
	}
}
