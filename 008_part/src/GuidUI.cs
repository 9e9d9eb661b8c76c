/*
 * Drives the in-game tutorial overlay. ShowTextPanel pauses the game, stores the tutorial type,
 * and reveals that type's hint object and text. EndTowerTutorial reverses this, resumes the game
 * and resets the type to none. While the type is Shoot, Update watches for an A/D key or a
 * horizontal swipe that ends it. ShowTip splits a tip on underscores and ShowContent types one
 * segment into labMsg a character at a time. Show cycles through ShowMessage by a counter and
 * slows time to zero with SlowTimeScale.
 */
using System.Collections;
using UnityEngine;

public class GuidUI : MonoBehaviour
{
    public GameObject rlContent;

    public GameObject textContent;

    /// <summary>
    /// Messages cycled by Show, indexed by countOfShowTime and clamped to the last entry once the
    /// counter passes the end.
    /// </summary>
    public string[] ShowMessage;

    public UILabel labMsg;

    public GameObject shootTu;

    public GameObject missileTu;

    public GameObject upgradeTu;

    public GameObject bombTu;

    public GameObject selectRoleTu;

    public Rect missileRect;

    public GameObject blackBac;

    public TweenPosition iconTp;

    public GameObject RoleIconLeft;

    /// <summary>
    /// Current tutorial. None means none is open, and Update checks swipes only while this is
    /// Shoot.
    /// </summary>
    public UITutorialType tutorialType = UITutorialType.none;

    public GameObject spFinger1;

    public GameObject spFinger2;

    public GameObject WeaponGuid;

    public GameObject Background;

    public string shootContent = "这里是射击引导信息";

    public string missileContent = "这里是导弹引导信息";

    public string upgradeContent = "这里是升级引导信息";

    public string bombContent = "这里是炸弹引导信息";

    public string callUltraContent = "点击按钮召唤奥特曼支援。";

    public string slectRoleContent = "点击头像即可召唤对应奥特曼。";

    /// <summary>
    /// Underscore-separated segments of the current tip, filled by ShowTip and read by ShowContent
    /// starting at conIndex.
    /// </summary>
    private string[] talkContent;

    /// <summary>
    /// Advanced each time Show(false) hides the panel, so the next Show picks the next message;
    /// InitShowCount restarts it from the first.
    /// </summary>
    private int countOfShowTime = 0;

    private void OnGUI()
    {
        switch (tutorialType)
        {
            case UITutorialType.missile:
                break;
        }
    }

    /// <summary>
    /// Touch position where the current swipe started; Vector2.zero means no start has been
    /// recorded yet.
    /// </summary>
    private Vector2 mouse = Vector2.zero;

    /// <summary>
    /// Set while no finger is down and cleared after a swipe ends the tutorial, so one gesture can
    /// end it only once.
    /// </summary>
    private bool activeT = false;

    private Vector2 mouseUp = Vector2.up;

    /// <summary>
    /// Bound on the dot product with the up vector: a value inside ±0.6 means the swipe lies within
    /// about 37 degrees of horizontal.
    /// </summary>
    private float angleValue = 0.6f;

    /// <summary>
    /// Minimum horizontal travel, in screen pixels, for a swipe to count.
    /// </summary>
    private float length = 20;

    void Update()
    {
        if (tutorialType == UITutorialType.Shoot)
        {
            SlideMonitor();
        }
    }
    /// <summary>
    /// Ends the Shoot tutorial on an A or D key press or on a one-finger swipe. For example, a
    /// swipe from (100,100) to (130,110) has normalized direction (0.95,0.32). Its dot with up is
    /// 0.32, inside ±0.6, and it moves 30 ≥ 20 pixels right, so the tutorial ends.
    /// </summary>
    private void SlideMonitor()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            EndTowerTutorial();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            EndTowerTutorial();
        }
        int num = Input.touchCount;
        // With no touches, forget the start point and re-arm for the next gesture.
        if (num == 0)
        {
            mouse = Vector2.zero;
            activeT = true;
        }
        else if (num == 1)
        {
            if (activeT)
            {
                Touch touch = Input.GetTouch(0);
                // The first frame of a touch only records its start, so a touch beginning exactly
                // at (0,0) is treated as not yet recorded.
                if (mouse != Vector2.zero)
                {
                    Vector2 mouse2 = touch.position;
                    float angle = Vector2.Dot(mouseUp, (mouse2 - mouse).normalized);
                    if (angle > -angleValue && angle < angleValue)
                    {
                        if (mouse.x - mouse2.x >= length)
                        {
                            EndTowerTutorial();
                            activeT = false;
                        }
                        else if (mouse2.x - mouse.x >= length)
                        {
                            EndTowerTutorial();
                            activeT = false;
                        }
                    }
                }
                else
                {
                    mouse = touch.position;
                }
            }
        }
    }

    public void InitShowCount()
    {
        countOfShowTime = 0;
    }

    public void InitHasGuid()
    {
    }

    /// <summary>
    /// Shows the panel with the current message. Passing false also stops the time slowdown,
    /// advances the counter and hides both finger hints; rlContent follows the show flag.
    /// </summary>
    public void Show(bool show)
    {
        this.gameObject.SetActive(true);
        // Past the end of ShowMessage the last message repeats. For example, with 3 messages and
        // the counter at 5, index 2 is shown.
        if (countOfShowTime >= ShowMessage.Length)
        {
            labMsg.text = ShowMessage[ShowMessage.Length - 1];
            ShowTip(ShowMessage[ShowMessage.Length - 1]);
        }
        else
        {
            ShowTip(ShowMessage[countOfShowTime]);
        }
        if (show == false)
        {
            // Stopping by name works only because SlowTimeScale is started by name further down.
            StopCoroutine("SlowTimeScale");
            countOfShowTime++;
            spFinger1.SetActive(false);
            spFinger2.SetActive(false);
        }
        else
        {
            // A pickUpId of 0 places a finger hint at a fixed spot; a pickUpId of 1 swaps the
            // background for the weapon guide.
            if (GameRunUI.instance.pickUpId == 0)
            {
                spFinger1.SetActive(true);
                spFinger1.transform.localPosition = new Vector3(238, 360, 0);
            }
            else if (GameRunUI.instance.pickUpId == 1)
            {
                WeaponGuid.SetActive(true);
                Background.SetActive(false);
            }
        }
        rlContent.SetActive(show);
        if (GameRunUI.instance.pickUpId == 1)
        {
            RoleIconLeft.SetActive(false);
        }
        if (show == true)
        {
            StartCoroutine("SlowTimeScale");
        }
    }

    /// <summary>
    /// Lowers Time.timeScale by 0.1 every 0.1 scaled seconds and snaps it to 0 once it drops under
    /// 0.1. Starting from 1, it reaches 0 after about ten steps, and the loop then ends.
    /// </summary>
    IEnumerator SlowTimeScale()
    {
        while (Time.timeScale > 0)
        {
            Time.timeScale -= 0.1f;
            if (Time.timeScale < 0.1f)
            {
                Time.timeScale = 0;
            }
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }


    /// <summary>
    /// Closes whichever tutorial is open. It hides the dark backdrop, resumes the game and hides
    /// that type's hint; for bomb it also clears the IsTowerTutorial flag on LTUIInterface.
    /// </summary>
    public void EndTowerTutorial()
    {
        blackBac.SetActive(false);
        LTUIInterface.instance.ResumeGame();

        switch (tutorialType)
        {
            case UITutorialType.Shoot:
                shootTu.SetActive(false);
                break;
            case UITutorialType.missile:
                missileTu.SetActive(false);
                break;
            case UITutorialType.bomb:
                bombTu.SetActive(false);
                LTUIInterface.instance.IsTowerTutorial = false;
                break;
            case UITutorialType.upgradeWeapon:
                upgradeTu.SetActive(false);
                break;
            case UITutorialType.callUltra:
                spFinger1.SetActive(false);
                spFinger2.SetActive(false);
                break;
            case UITutorialType.slectRole:
                selectRoleTu.SetActive(false);
                break;
            default:
                break;
        }
        // Clearing the type here also stops Update from calling SlideMonitor.
        tutorialType = UITutorialType.none;
        GameRunUI.instance.ChangeButtonDepth();

        rlContent.SetActive(false);

    }

    /// <summary>
    /// Pauses the game and opens the tutorial of the given type. The type is stored before
    /// ChangeButtonDepth is called, in the same order as EndTowerTutorial.
    /// </summary>
    public void ShowTextPanel(UITutorialType type)
    {
        LTUIInterface.instance.PauseGame();
        tutorialType = type;
        GameRunUI.instance.ChangeButtonDepth();
        rlContent.SetActive(true);
        switch (type)
        {
            case UITutorialType.Shoot:
                ShowTip(shootContent);
                shootTu.SetActive(true);
                MusicManager.instance.PlayShootGuid();
                break;
            case UITutorialType.missile:
                blackBac.SetActive(true);
                ShowTip(missileContent);
                missileTu.SetActive(true);
                MusicManager.instance.PlayMissileGuid();
                break;
            case UITutorialType.bomb:
                blackBac.SetActive(true);
                ShowTip(bombContent);
                bombTu.SetActive(true);
                MusicManager.instance.PlaySuperBombGuid();
                break;
            case UITutorialType.upgradeWeapon:
                ShowTip(upgradeContent);
                upgradeTu.SetActive(true);
                break;
            case UITutorialType.callUltra:
                ShowTip(callUltraContent);
                blackBac.SetActive(true);
                spFinger2.SetActive(true);
                spFinger2.transform.localPosition = new Vector3(238, 163, 0);
                // This must come after ShowTip, which puts textContent back at y 426; y 1000 moves
                // the text box away from its usual spot for this tutorial.
                textContent.transform.localPosition = new Vector3(0, 1000, 0); ;
                break;
            case UITutorialType.slectRole:
                blackBac.SetActive(true);
                ShowTip(slectRoleContent);
                textContent.transform.localPosition = new Vector3(0, 1000, 0); ;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Splits the tip at underscores, clears the label, replays the icon tween from its start and
    /// starts typing the first segment.
    /// </summary>
    public void ShowTip(string tipString)
    {
        talkContent = tipString.Split('_');
        conIndex = 0;
        labMsg.text = "";
        textContent.transform.localPosition = new Vector3(0, 426, 0);
        iconTp.ResetToBeginning();
        iconTp.PlayForward();
        StartCoroutine("ShowContent");
    }

    bool isBreak = false;

    int conIndex = 0;
    /// <summary>
    /// Types talkContent[conIndex] one character per wait of 0.1 times the time scale, then
    /// advances conIndex. Each start types only one segment, and an index past the end does
    /// nothing.
    /// </summary>
    IEnumerator ShowContent()
    {
        if (conIndex >= talkContent.Length)
        {
            yield break;
        }
        char[] Content = talkContent[conIndex].ToCharArray();

        for (int i = 0; i < Content.Length; i++)
        {
            // When isBreak is set, the whole segment is shown at once and the flag is cleared.
            if (isBreak)
            {
                isBreak = false;
                labMsg.text = talkContent[conIndex];
                break;
            }
            labMsg.text += Content[i].ToString();
            yield return new WaitForSeconds(0.1f * Time.timeScale);
        }
        conIndex++;
    }
}
