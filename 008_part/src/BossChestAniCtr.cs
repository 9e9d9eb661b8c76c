/*
 * Exposes three chest steps: enabling the animator, setting its open flag, and starting the
 * endless reward panel.
 */
using UnityEngine;

public class BossChestAniCtr : MonoBehaviour
{
    public Animator BossChestAni;

    public void PlayChestRock()
    {
        BossChestAni.enabled = true;
    }

    public void PlayChestOpen()
    {
        BossChestAni.SetBool("OpenFlag", true);
    }

    public void PlayChestOpenEnd()
    {
        UIEndlessRewardPanel.InitReward();
    }   
}
