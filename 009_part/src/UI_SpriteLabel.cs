/*
 * Renders text as NGUI sprites from one atlas, where each character c uses the sprite named
 * spriteName + c. CreateLabel rebuilds one child UISprite per character and lays them out by
 * alignment. ShowSingleSprite only renames the existing singleSprite, which is how RotateNumAni
 * shows one digit. The component also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI_SpriteLabel : MonoBehaviour
{

    /// <summary>
    /// 要查找的图片名
    /// </summary>
    public string spriteName;
    /// <summary>
    /// 图片在哪个集合里
    /// </summary>
    public UIAtlas atlas;
    /// <summary>
    /// 这个标签的深度
    /// </summary>
    public int depth = 0;
    /// <summary>
    /// 显示字符串的方式,靠左,完全居中,靠右
    /// </summary>
    public AlignmentType alignment = AlignmentType.left;
    /// <summary>
    /// 字体大小,像素值,影响图片
    /// </summary>
    public int fontSize;
    /// <summary>
    /// 字体间距
    /// </summary>
    public int xSpace;

    /// <summary>
    /// 要显示的内容
    /// </summary>
    public string mText = "";

    public UISprite singleSprite;

    [ExecuteInEditMode]
    public void CreateLabel()
    {
        if (mText == null)
        {
            return;
        }
        this.transform.DeleteAllChild();
        char[] texts = mText.ToCharArray();

        for (int i = 0; i < texts.Length; i++)
        {
            string c = texts[i].ToString();
            if (c == "")
            {
                continue;
            }
            UISprite num;
            if (c == "+")
            {
                num = NGUITools.AddSprite(gameObject, atlas, spriteName + "+");
            }
            else
            {
                num = NGUITools.AddSprite(gameObject, atlas, spriteName + c);
            }

            num.depth = depth;
            num.gameObject.name = i + "";
            // MakePixelPerfect sizes the sprite to its atlas pixels, so num.width used for spacing
            // below is the real glyph width; the depth ends up as 10.
            num.MakePixelPerfect();
            num.depth = 10;

            if (alignment == AlignmentType.left)
            {
                // The step is xSpace plus the current sprite's own width, so glyphs of different
                // widths give uneven spacing; the three alignments otherwise follow the same
                // formulas as TextureLabel.
                num.transform.localPosition = new Vector3(i * (xSpace + num.width), 0, 0);
            }
            else if (alignment == AlignmentType.center)
            {
                num.transform.localPosition = new Vector3((i - (texts.Length + 0.5f) / 2)
                    * (xSpace + num.width), 0, 0);
            }
            else if (alignment == AlignmentType.right)
            {
                num.transform.localPosition = new Vector3((i - texts.Length + 1) * (xSpace + num.width), 0, 0);
            }

        }
    }

    public void ChangeSprite()
    {
        // No children are created: the assigned singleSprite is switched to the sprite named
        // spriteName + mText.
        singleSprite.spriteName = spriteName + mText;
    }


    void OnWizardUpdate()
    {
        CreateLabel();
    }

    [ContextMenu("显示文字")]
    public void ShowLabel()
    {
        CreateLabel();
    }

    public void ShowContent(string content)
    {
        mText = content;
        CreateLabel();
    }

    public void ShowSingleSprite(string content)
    {
        mText = content;
        ChangeSprite();
    }
}
