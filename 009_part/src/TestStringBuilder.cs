/*
 * Writes content into a label one character per step, cycling through content for 1000 steps. With
 * showType 0 it appends to label.text; otherwise it rebuilds the text from a StringBuilder each
 * time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class TestStringBuilder : MonoBehaviour
{
    public string content = "这里是测试文本";
    public UILabel contentLabel;
    public int showType = 0;

    char[] contentArry;
    StringBuilder stringBu;
    int length;

    [ContextMenu("显示")]
    public void TestStringToLabel()
    {
        contentLabel.text = "";
        contentArry = content.ToCharArray();
        stringBu = new StringBuilder();
        length = contentArry.Length;

        StartCoroutine("ShowTextByString");
    }

    IEnumerator ShowTextByString()
    {
        for (int i = 0; i < 1000; i++)
        {
            if (showType == 0)
            {
                // content must be non-empty, since i % length with length 0 throws
                // DivideByZeroException.
                contentLabel.text += contentArry[i%length].ToString();
            }
            else
            {
                stringBu.Append(contentArry[i % length]);
                contentLabel.text = stringBu.ToString();
            }
            // A 0.001 s wait still resumes no earlier than the next frame, so about one character
            // is added per frame.
            yield return new WaitForSeconds(0.001f);
        }
    }

    public void TestStringBuilderToLabel()
    {

    }

}
