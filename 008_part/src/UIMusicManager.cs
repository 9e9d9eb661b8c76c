/*
 * Plays UI audio: looping menu music on this object's own AudioSource, and one-shot clips on the
 * AudioSource of the UIManager instance. OnEnable registers this component as MusicManager's
 * uiMusic and caches that source, so every Play overload needs OnEnable to have run first.
 */
using UnityEngine;

public class UIMusicManager : MonoBehaviour {
    public AudioClip MenuBGM;
    public string MenuBGMName;
    public AudioClip[] roles;
    public string[] rolesName;
    //新增礼包接入音效----------------------------------
    public AudioClip[] ultraManPackageSound;//光珀气体包
    public AudioClip[] equipPackageSound;//装备包
    public AudioClip[] newPlayerPackageSound;//新手包
    public AudioClip[] weaponGiftSound;//赛文的爆裂光刃 (新玩家)
    //----------------------------------------------------
    AudioSource UIAudio;

    void OnEnable()
    {
        MusicManager.instance.uiMusic = this;
        UIAudio = UIManager.instance.GetComponent<AudioSource>();
        
    }
    public void PlayMenuBGM()
    {

        // When music is off nothing is touched, so the clip and loop settings on the source stay
        // as they were.
        if (MusicManager.instance.IsMusicOn)
        {
            GetComponent<AudioSource>().clip = MenuBGM;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }

    public void PlayerRoleSound(int roleId)

    {
        // For example, 101 becomes index 1 in roles. Ids below 100 index roles directly, so after
        // this step the id must fall within the array's bounds.
        if (roleId >= 100)
        {  //  泰罗是101角色
            roleId -= 100;
        }

        Play(roles[roleId]);

    }

    public void Play(AudioClip audio)
    {
        UIAudio.PlayOneShot(audio);
    }

    public void Play(string audioName)
    {
        AudioClip audio = GetAudioClip(audioName);
        UIAudio.PlayOneShot(audio);
    }
    public AudioClip GetAudioClip(string audioName)
    {
        // Resources.Load returns null when no asset exists at that path, and the as cast also
        // gives null for an asset that is not an AudioClip.
        return Resources.Load("Audios/" + audioName) as AudioClip;
    }
}
