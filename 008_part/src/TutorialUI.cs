/*
 * Runs a gesture tutorial overlay. ShowWithDuration stores a duration and an optional click
 * target, then starts Show, which hides every gesture panel and activates the requested one. While
 * the click gesture is active, Update keeps its panel on the target's screen position. ShowTip
 * splits text on underscores and types the first segment letter by letter; canTouch stays false
 * until the segment is fully shown, and turns false again when the tip expires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialUI : MonoBehaviour
{
    public GameObject textPanel;
    public GameObject leftPanel;
    public GameObject rightPanel;
    public GameObject clickPanel;
    public GameObject upPanel;
    public GameObject downPanel;
    /// <summary>
    /// Panel last activated by a Show method; Hide uses it to tell whether the click prompt was
    /// showing.
    /// </summary>
    public GameObject cur;
    public GameObject clickTarget;
    private float duration;
    private Camera mainCamera;

    public UILabel contentLabel;

	bool canTouch = false;


    private bool showClick = false;
    private bool showTip = false;
    private float showTipTime = 0.0f;
    private Vector3 clickPos;

    private int type = 0;
    private int path = 0;

    void OnEnable()
    {
        mainCamera = Camera.main;
        showClick = false;
        Hide();
    }

    // 引导类型
    public void SetData(int _type, int _path)
    {
        type = _type;
        path = _path;


    }

    public void ShowWithDuration(Gesture id = Gesture.Left, GameObject _clickTarget = null, float _duration = 2f)
    {
        duration = _duration;
        clickTarget = _clickTarget;
        
        // Started by name, with the gesture passed as its argument.
        StartCoroutine("Show", id);
    }

    public IEnumerator Show(Gesture id)
    {
        Hide();

        switch (id)
        {
            case Gesture.Left:
                ShowLeft();
                break;
            case Gesture.Right:
                ShowRight();
                break;
            case Gesture.Click:
                ShowClick();
                break;
            case Gesture.Up:
                ShowUp();
                break;
            case Gesture.Down:
                ShowDown();
                break;
        }

        yield return new WaitForSeconds(duration);

    }

    public void ShowLeft()
    {
        cur = leftPanel;
        cur.SetActive(true);
    }

    public void ShowRight()
    {
        cur = rightPanel;
        cur.SetActive(true);
    }


    bool isBreak = false;


    public void ShowUp()
    {


        MusicManager.instance.PlayScrollUp();
        cur = upPanel;
        cur.SetActive(true);
    }

    public void ShowDown()
    {

        MusicManager.instance.PlayScrollDown();
        cur = downPanel;
        cur.SetActive(true);
    }

    void Update()
    {
        if (showClick)
        {
            // Viewport coordinates run 0..1 across the screen, matching UIAnchor's relative
            // offset, so the prompt follows the target as it moves.
            clickPos = mainCamera.WorldToViewportPoint(clickTarget.transform.position);
            clickPanel.GetComponent<UIAnchor>().relativeOffset = new Vector2(clickPos.x, clickPos.y);
            if (!clickPanel.activeSelf) clickPanel.SetActive(true);
        }
        if (showTip)
        {
            showTipTime -= Time.deltaTime;
            if (showTipTime < 0)
            {
                showTip = false;
                textPanel.SetActive(false);
                Debug.Log("textPanel.SetActive(false);");
                canTouch = false;
            }
        }
    }

    public void ShowClick()
    {
        Debug.Log("showClick");
        cur = clickPanel;
        showClick = true;
        textPanel.SetActive(true);
    }

    public void Hide()
    {
        // Stops Update from repositioning the click panel, but only when the click prompt was the
        // current gesture.
        if (cur == clickPanel) showClick = false;
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
        clickPanel.SetActive(false);
        upPanel.SetActive(false);
        downPanel.SetActive(false);
        textPanel.SetActive(false);
    }

	int conIndex = 0;
	string[] talkContent;

    public void ShowTip(string tipString, float time)
    {

		showTip = true;

		// Each ShowTip restarts at the first segment with an empty label.
		talkContent = tipString.Split ('_');
		conIndex = 0;
		contentLabel.text = "";

        showTipTime = time;
		textPanel.SetActive (true);
		// Stopping first keeps two typing loops from appending to the same label.
		StopCoroutine ("ShowContent");
		StartCoroutine ("ShowContent");


    }

	IEnumerator ShowContent()
	{
		canTouch = false;
		if (conIndex < talkContent.Length) 
		{
			char[] chars = talkContent[conIndex].ToCharArray ();
			for (int i = 0; i < chars.Length; i++) 
			{
				
				// Raising isBreak skips the rest of the typing: the whole segment appears at once
				// and the flag is cleared.
				if (isBreak) 
				{
					isBreak = false;
					contentLabel.text = talkContent[conIndex];
					break;
				}
				contentLabel.text += chars [i].ToString ();
				// WaitForSeconds runs in scaled time, so scaling the delay by timeScale keeps
				// about 0.05 real seconds per character: at timeScale 0.5 it waits 0.025 scaled
				// seconds, which is 0.05 real seconds.
				yield return new WaitForSeconds (0.05f * Time.timeScale);
			}

			// Only one segment is typed per run; conIndex then points at the next one.
			conIndex++;

			canTouch = true;
		}



		yield break;
	}
}
