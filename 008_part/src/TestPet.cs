/*
 * Runs a pet-skill tutorial overlay. On enable it shows a 10-second tip and the click prompt and
 * starts slowing game time. OnClose restores normal speed and hides the panel.
 */
using UnityEngine;

public class TestPet : MonoBehaviour
{

    public static string Name = "TestPetPanel";

    public UILabel contentLabel;
    public GameObject textPanel;
    private Camera mainCamera;
    public GameObject clickTarget;
    public GameObject clickPanel;
    private bool showTip = false;
    private float showTipTime = 0.0f;

    public static TestPet instance;
    private bool showClick = false;
    private bool isTimeSlow = false;
    public void Show()
    {
        Debug.Log("Show");
        UIManager.instance.ShowPanel(Name);
    }

    public bool IsTimeSlow
    {
        get
        {
            return isTimeSlow;
        }
        set
        {
            isTimeSlow = value;
        }
    }

    void OnEnable()
    {
        instance = this;

        mainCamera = Camera.main;

        ShowTip("点击小手指，可以释放技能，穿越障碍！", 10f);
        ShowClick();
        isTimeSlow = true;

    }

    void Update()
    {
        if (isTimeSlow && Time.timeScale > 0)
        {
            // Time.deltaTime is itself scaled, so each frame removes a third of the current scale
            // times the real frame time. Speed therefore decays toward zero with a three-second
            // time constant, reaching about 0.37 after three real seconds, without ever hitting
            // zero.
            Time.timeScale -= Time.deltaTime / 3;
        }
        if (showClick)
        {
            if (!clickPanel.activeSelf)
                clickPanel.SetActive(true);
        }

        if (showTip)
        {
            // Counted in scaled time, so the slowdown stretches how long the tip stays up in real
            // time.
            showTipTime -= Time.deltaTime;
            if (showTipTime < 0)
            {
                showTip = false;
                textPanel.SetActive(false);
            }
        }
    }


    public void OnClose()
    {
        isTimeSlow = false;
        Time.timeScale = 1f;
        UIManager.instance.HidePanel(Name, false);
    }
    public void ShowClick()
    {
        showClick = true;
        textPanel.SetActive(true);
    }

    public void ShowTip(string tipString, float time)
    {
        textPanel.SetActive(true);
        showTip = true;
        contentLabel.text = tipString;
        showTipTime = time;
    }
}
