// Stand-in for the Aldenia channel-login SDK's user data (AldeniaUserInfo): plain data of a ranked player.
using UnityEngine;

public class AldeniaUserInfo
{
    public string userId = "";
    public string nickName = "";
    public int rank;
    public string score = "";
    public bool mySelf;

    public void LogShow()
    {
        Debug.Log("AldeniaUserInfo: " + userId + " " + nickName + " rank " + rank + " score " + score + (mySelf ? " (me)" : ""));
    }
}
