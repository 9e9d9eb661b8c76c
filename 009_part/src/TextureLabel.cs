/*
 * Builds a number label from SpriteRenderer prefabs, one child object per character, and
 * deactivates itself lifeTime seconds after each enable. ShowContent stores the text and rebuilds
 * the children, optionally tinting them, and CreateLabel can also be run from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureLabel : MonoBehaviour
{
    public List<GameObject> nums;
    public float fontScale;
    public float xSpace;
    public AlignmentType alignment;
    public string mText;
    public SpriteRenderer sprite;
    public bool isHiden = false;
    public Color fontColor;
    public float lifeTime = 1;

    public float tpDistance = 10;

    float currentLife;

    void OnEnable()
    {
        isHiden = false;
        // Re-enabling restarts the countdown, so the same label can be shown again.
        currentLife = lifeTime;
    }

    void Update()
    {
        // Uses scaled time, so the countdown pauses while Time.timeScale is 0.
        currentLife -= Time.deltaTime;
        if (currentLife <= 0)
        {
            isHiden = true;
            gameObject.SetActive(false);
        }
    }



    [ContextMenu("显示文字")]
    /// <summary>
    /// 生成数字,预制体上调试
    /// </summary>
    public void CreateLabel()
    {
        if (mText == null)
        {
            return;
        }
        transform.DeleteAllChild();
        char[] texts = mText.ToCharArray();

        for (int i = 0; i < texts.Length; i++)
        {
            string c = texts[i].ToString();
            if (c == "")
            {
                continue;
            }
            GameObject numObj;
            if (c == "-")
            {
                // nums holds prefabs indexed 0-9 for digits and 10 for '-'; any other character
                // makes int.Parse throw.
                numObj = Instantiate(nums[10]);
            }
            else
            {
                numObj = Instantiate(nums[int.Parse(c)]);
            }
            numObj.transform.parent = transform;
            SpriteRenderer num = numObj.GetComponent<SpriteRenderer>();
            numObj.transform.localScale = Vector3.one * fontScale;
            numObj.gameObject.name = i + "";

            if (alignment == AlignmentType.left)
            {
                numObj.transform.localPosition = new Vector3(i * xSpace, 0, 0);
            }
            else if (alignment == AlignmentType.center)
            {
                // Center alignment places character i at (i - (n + 0.5) / 2) * xSpace, so for n =
                // 3 the offsets are -1.75, -0.75 and 0.25 spaces. Right alignment ends at 0, for
                // example -2, -1, 0, while left alignment starts at 0.
                numObj.transform.localPosition = new Vector3((i - (texts.Length + 0.5f) / 2)
                    * xSpace, 0, 0);
            }
            else if (alignment == AlignmentType.right)
            {
                numObj.transform.localPosition = new Vector3((i - texts.Length + 1) * xSpace, 0, 0);
            }

        }
    }

    public void ShowContent(string content)
    {
        mText = content;
        CreateLabel();
    }
    public void ShowContent(string content,Color _color)
    {
        mText = content;
        fontColor = _color;
        CreateLabel();
        // DeleteAllChild only destroys children at the end of the frame, so the old ones are
        // recolored here as well.
        foreach (Transform child in transform)
        {
            SpriteRenderer r = child.GetComponent<SpriteRenderer>();
            if (r != null)
            {
                r.color = fontColor;
            }
        }
    }

}
