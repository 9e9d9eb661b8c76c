/*
 * Holds one competition's header fields, the raw server reply, the player's own rank and the other
 * players' ranks.
 */
using UnityEngine;

public class CompetitionData {

    public AldeniaUserInfo[] otherRankInfos;
    public AldeniaUserInfo mRankInfo;
    public string serverData;

    public string id = "";
    public string title = "";
    public int overTime = 0;
    public string imgURL = "";

    public CompetitionData() {

    }
}
