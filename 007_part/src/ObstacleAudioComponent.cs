/*
 * Plays an obstacle's sounds in one of several modes: a looping sound on its own AudioSource
 * started by Reset, a one-shot fired as an animation clip passes a set normalized time, or a
 * one-shot on GetTrigger. Reset must be called before UpdateAudio, since it sets up the source and
 * reads whether music is on; sound stays off while that flag is false.
 */
using UnityEngine;

public class ObstacleAudioComponent : MonoBehaviour {
    public static Transform playerTrans;
    public Transform audioTrans;
    public Transform self;

    public ObstacleAudioType audioType;
    public Animation anim;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public AnimationClip audioAnimClip;

    public float playAudioTime = 0.1f;
    public float playAudioDis = 30f;

    private bool isPlayAudio = false;

    private bool enableAudio = true;

    private bool isInit = false;

    private void Awake()
    {
        playerTrans = PlayerControl.Instance.transform;
        self = transform;
    }

    private void InitAudio()
    {
        if (audioType != ObstacleAudioType.无 && audioTrans != null)
        {
            // Non-looping modes play through the MusicManager's AudioSource; the looping mode, or
            // any mode without a MusicManager, uses a source on audioTrans and adds one if it is
            // missing.
            if (audioType != ObstacleAudioType.无限循环 && MusicManager.instance != null)
            {
                audioSource = MusicManager.instance.GetComponent<AudioSource>();
            }
            else
            {
                audioSource = audioTrans.GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = audioTrans.gameObject.AddComponent<AudioSource>();
                }
                audioSource.playOnAwake = false;
                audioSource.clip = audioClip;
            }
            
            anim = audioTrans.GetComponent<Animation>();
        }
    }

    public void Reset()
    {
        if (!isInit)
            InitAudio();
        // Without a MusicManager, the previous enableAudio value, initially true, is kept.
        if (MusicManager.instance != null)
            enableAudio = MusicManager.instance.IsMusicOn;
        if (enableAudio && audioSource != null)
        {
            if (audioType == ObstacleAudioType.无限循环)
            {
                audioSource.loop = true;
                audioSource.Play();
            }
        }

        isPlayAudio = false;
    }

    public void UpdateAudio()
    {
        if (enableAudio && audioSource != null)
        {
            switch (audioType)
            {
                case ObstacleAudioType.动画触发:
                    if (anim == null || audioAnimClip == null)
                    {
                        Debug.Log("触发声音的动画不存在");
                        break;
                    }

                    // Fires once per animation cycle, e.g. with a playAudioTime of 0.1 the sound
                    // plays when the clip passes 10% of its length.
                    if (!isPlayAudio && anim[audioAnimClip.name].normalizedTime > playAudioTime)
                    {
                        isPlayAudio = true;

                        audioSource.PlayOneShot(audioClip);
                    }

                    if (isPlayAudio && anim[audioAnimClip.name].normalizedTime > 1.0f)
                    {
                        // Past the end, the normalized time is wrapped, e.g. from 1.05 to 0.05,
                        // and the flag is cleared so the next cycle plays again.
                        anim[audioAnimClip.name].normalizedTime %= 1.0f;
                        isPlayAudio = false;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void GetTrigger()
    {
        // Only the collision mode reacts; the other modes ignore triggers.
        if (audioType == ObstacleAudioType.碰撞触发)
        {
            if (enableAudio && audioSource != null)
            {
                audioSource.PlayOneShot(audioClip);
            }
        }
    }
}
