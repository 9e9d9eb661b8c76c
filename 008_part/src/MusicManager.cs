/*
 * Plays effects and looped music on this object's AudioSource and persists the on/off setting. It
 * mirrors mute, volume, pause and stop onto the optional uiMusic source. Most Play methods hold no
 * clip reference: PlaySound and PlayLoop receive the calling method's name through
 * CallerMemberName and turn it into a Resources path with ClipName. Renaming such a method
 * therefore changes which clip loads. The on/off setting is checked at play time, while mute is
 * only updated in Awake and Toogle.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 游戏的声音。音乐开关的设置通过PlayerUtils保存（"MusicOn"）。
/// 每个PlayXxx()播放Resources中的音频"Audios/Xxx"（后面加上它所带的数字或标记，如"Audios/RoleSkill2"），
/// 在本对象的AudioSource上播放一次，只在音乐开启时播放；BGM相关的成员在它上面循环播放一个音频。
/// 菜单音乐和角色语音归UIMusicManager（uiMusic），它在UI根节点的AudioSource上播放它们。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;
    public const string MusicOnKey = "MusicOn";
    public const string AudioFolder = "Audios/";

    public bool isShowMusic = true;
    public UIMusicManager uiMusic;

    AudioSource audioSource;

    public bool IsMusicOn
    {
        // Reads PlayerUtils on every access, and a missing key counts as on. The setter stores 1
        // or 0.
        get { return PlayerUtils.GetInt(MusicOnKey, 1) == 1; }
        set { PlayerUtils.Save(MusicOnKey, value ? 1 : 0); }
    }

    void Awake()
    {
        // The latest Awake replaces instance. Mute takes the saved setting before anything plays,
        // and the object is kept across scene loads.
        instance = this;
        audioSource = GetComponent<AudioSource>();
        audioSource.mute = !IsMusicOn;
        DontDestroyOnLoad(gameObject);
    }

    public void Toogle()
    {
        // Flips and saves the setting, then mutes or unmutes both sources. A loop that PlayLoop
        // skipped while music was off is not started here.
        IsMusicOn = !IsMusicOn;
        audioSource.mute = !IsMusicOn;
        if (uiMusic != null)
        {
            uiMusic.GetComponent<AudioSource>().mute = !IsMusicOn;
        }
    }

    // ---- 背景音乐 ----
    public void PlayBGM1() { PlayLoop(); }
    /// <summary>
    /// PlayLoop reads the caller's name, so this loops Audios/ChristmasSound, and PlayBGM1 above
    /// loops Audios/BGM1. StopChrismasSound stops whatever this source is playing.
    /// </summary>
    public void PlayChristmasSound() { PlayLoop(); }
    public void StopChrismasSound() { audioSource.Stop(); }

    public void PlayMenuBGM()
    {
        uiMusic.PlayMenuBGM();
    }

    public void PauseBGM()
    {
        // Pause and StopBGM reach both sources, and uiMusic is skipped when unset.
        audioSource.Pause();
        if (uiMusic != null)
        {
            uiMusic.GetComponent<AudioSource>().Pause();
        }
    }

    public void StopBGM()
    {
        audioSource.Stop();
        if (uiMusic != null)
        {
            uiMusic.GetComponent<AudioSource>().Stop();
        }
    }

    public void ChangeValume(float volume)
    {
        // Sets the same volume on both sources. TurnVolumeDown, TurnVolumeOn and TurnVolumeOff
        // pass 0.3, 1 and 0.
        audioSource.volume = volume;
        if (uiMusic != null)
        {
            uiMusic.GetComponent<AudioSource>().volume = volume;
        }
    }

    public void TurnVolumeDown() { ChangeValume(0.3f); }
    public void TurnVolumeOn() { ChangeValume(1f); }
    public void TurnVolumeOff() { ChangeValume(0f); }

    // ---- UI语音（UIMusicManager的声道） ----
    public void StopUIMusic()
    {
        // Stops the AudioSource on the UIManager instance's object, not the one reached through
        // uiMusic.
        UIManager.instance.GetComponent<AudioSource>().Stop();
    }

    public void PlayerRoleSound(int roleId)
    {
        // Role voices go through uiMusic only while the setting is on.
        if (IsMusicOn)
        {
            uiMusic.PlayerRoleSound(roleId);
        }
    }

    // ---- 音效 ----
    public void Play(AudioClip clip)
    {
        // Plays a clip supplied by the caller rather than one looked up by name.
        if (IsMusicOn)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Each of these resolves its clip from its own name. For example, PlayBtnClick loads
    /// Audios/BtnClick and PlayerScrollLeft loads Audios/ScrollLeft.
    /// </summary>
    public void PlayBtnClick() { PlaySound(); }
    public void PlayBeliyaCg() { PlaySound(); }
    public void PlayBomb() { PlaySound(); }
    public void PlayBossDieSound() { PlaySound(); }
    public void PlayCallUltraGuid() { PlaySound(); }
    public void PlayCoin() { PlaySound(); }
    public void PlayCoinChange() { PlaySound(); }
    public void PlayDanChou() { PlaySound(); }
    public void PlayDie() { PlaySound(); }
    public void PlayEndTutorial() { PlaySound(); }
    public void PlayEquipGif() { PlaySound(); }
    public void PlayEquipOpen() { PlaySound(); }
    public void PlayGatherCoin() { PlaySound(); }
    public void PlayGetMonsterFee() { PlaySound(); }
    public void PlayGiftBag() { PlaySound(); }
    public void PlayHundredCanCharge() { PlaySound(); }
    public void PlayHurt() { PlaySound(); }
    public void PlayKillCountChange() { PlaySound(); }
    public void PlayKnifeSound() { PlaySound(); }
    public void PlayLevelChestSound() { PlaySound(); }
    public void PlayLuckTime() { PlaySound(); }
    public void PlayMissileBoom() { PlaySound(); }
    public void PlayMissileGuid() { PlaySound(); }
    public void PlayMonsterCostCoin() { PlaySound(); }
    public void PlayMonsterFeeExist() { PlaySound(); }
    public void PlayNewPlayerGif() { PlaySound(); }
    public void PlayOpenCard() { PlaySound(); }
    public void PlayPauseCount() { PlaySound(); }
    public void PlayPetDownLoad() { PlaySound(); }
    public void PlayPetGif() { PlaySound(); }
    public void PlayPropGif() { PlaySound(); }
    public void PlayPushJJB() { PlaySound(); }
    public void PlayRoleUpgrade() { PlaySound(); }
    public void PlayScrollDown() { PlaySound(); }
    public void PlayScrollUp() { PlaySound(); }
    public void PlayShootGuid() { PlaySound(); }
    public void PlaySlogen() { PlaySound(); }
    public void PlayStoneDrop() { PlaySound(); }
    public void PlaySuperBombGuid() { PlaySound(); }
    public void PlayTenChou() { PlaySound(); }
    public void PlayUltraManGif() { PlaySound(); }
    public void PlayUpgradeMax() { PlaySound(); }
    public void PlayUseBomb() { PlaySound(); }
    public void PlayUseMagnet() { PlaySound(); }
    public void PlayUseShield() { PlaySound(); }
    public void PlayWeaponGif() { PlaySound(); }
    public void PlayWeaponOpen() { PlaySound(); }
    public void PlayWin() { PlaySound(); }
    public void PlayWinClap() { PlaySound(); }
    public void PlayerScrollLeft() { PlaySound(); }
    public void PlayerScrollRight() { PlaySound(); }

    /// <summary>
    /// The suffix goes after the name, so PlayRoleSkill(2) loads Audios/RoleSkill2.
    /// </summary>
    public void PlayRoleSkill(int roleId) { PlaySound(roleId.ToString()); }
    public void PlayEquipSelect(int equipId) { PlaySound(equipId.ToString()); }
    public void PlayPetSelect(int petId) { PlaySound(petId.ToString()); }
    public void PlayPetSkill(int petId) { PlaySound(petId.ToString()); }
    public void PlayPetUpgrade(int petId) { PlaySound(petId.ToString()); }
    public void PlayWeaponSelect(int weaponId) { PlaySound(weaponId.ToString()); }
    public void PlayStarReward(int star) { PlaySound(star.ToString()); }
    public void PlayVIPsound(int vipLevel) { PlaySound(vipLevel.ToString()); }
    /// <summary>
    /// A bool becomes the suffix 1 or 0, so PlayHurtSound(true) loads Audios/HurtSound1.
    /// </summary>
    public void PlayBossHurtSound(bool flag) { PlaySound(flag ? "1" : "0"); }
    public void PlayDropCoin(bool many) { PlaySound(many ? "1" : "0"); }
    public void PlayHurtSound(bool dead) { PlaySound(dead ? "1" : "0"); }

    /// <summary>
    /// 方法名"PlayXxx" / "PlayerXxx" -> 音频"Audios/Xxx" + suffix
    /// </summary>
    static string ClipName(string method, string suffix)
    {
        // Cuts 6 characters from names starting with Player and 4 from the rest. PlayerScrollRight
        // gives ScrollRight, and PlayCoin gives Coin.
        return AudioFolder + method.Substring(method.StartsWith("Player") ? 6 : 4) + suffix;
    }

    static AudioClip Clip(string name)
    {
        // Resources.Load returns null when no AudioClip exists at the path.
        return Resources.Load(name, typeof(AudioClip)) as AudioClip;
    }

    /// <summary>
    /// Callers leave method out so CallerMemberName fills in their own name; passing it explicitly
    /// changes the clip looked up. PlayOneShot lets several effects overlap on the one source.
    /// </summary>
    void PlaySound(string suffix = "", [CallerMemberName] string method = "")
    {
        if (IsMusicOn)
        {
            audioSource.PlayOneShot(Clip(ClipName(method, suffix)));
        }
    }

    /// <summary>
    /// Replaces the source's clip and loops it. While music is off, nothing changes and any current
    /// clip keeps its state.
    /// </summary>
    void PlayLoop([CallerMemberName] string method = "")
    {
        if (IsMusicOn)
        {
            audioSource.clip = Clip(ClipName(method, ""));
            audioSource.loop = true;
            audioSource.Play();
        }
    }
}
