/*
 * Static helpers that parse comma-separated config strings into ints, strings and Item lists, plus
 * small utilities for a percentage roll, second-precision time and estimated text width.
 */
using UnityEngine;
using System.Collections.Generic; 
using System;
 
public class ConfigAnalyse
{
    /// <summary>
    /// Expects "a_b,a_b"; each entry's two '_' parts are parsed as ints and passed to
    /// ItemManager.CloneItem, so an empty or malformed entry throws from int.Parse or the array
    /// index.
    /// </summary>
    public static List<Item> ChangeStringToItems(string str)
    {
        List<Item> list = new List<Item>();

        string[] items = str.Split(',');
        foreach (string sin in items)
        {
            string[] sinitem = sin.Split('_');

            Item item = ItemManager.instance.CloneItem(int.Parse(sinitem[0]), int.Parse(sinitem[1]));

            list.Add(item);
        }

        return list;
    }

    public static List<Item>[] ChangeStringToItemListArray(string str)
    {
        // '#' separates groups, e.g. "1_2,3_4#5_6" yields two lists holding two items and one
        // item.
        string[] arrs = str.Split('#');
        List<Item>[] list = new List<Item>[arrs.Length];
        for (int i = 0; i < arrs.Length; i++)
        {
            list[i] = ConfigAnalyse.ChangeStringToItems(arrs[i]);
        }

        return list;
    }

    public static List<int> ChangeStringToIntList(string str)
    {
        string[]  strList= str.Split(',');
        List<int> list= new List<int>();
        foreach (string s in strList) {
            list.Add(int.Parse(s));
        }
        return list;
    }

    private static readonly System.Random probabilityRandom = new System.Random();

    public static bool Probability(int i)
    {
        // Next returns 0 to 99, so the chance is (i+1)/100: i=0 gives 1%, i of 99 or more is
        // always true, and a negative i is never true.
        return  i >= probabilityRandom.Next(0, 100);

    }

    //获取当前时间，精确到秒
    public  static DateTime GetNowTime() 
    {
        DateTime dt = System.DateTime.Now;

        // Rebuilding from the parts drops milliseconds, so values taken within the same second
        // compare equal.
        return new System.DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
    }


    public static int countStringLength( string s, int size)
    {
        
      
        // ASCII letters count 0.7, digits 0.5 and anything else 1; e.g. "ab1" with size 10 gives
        // 1.9*10 = 19, truncated toward zero.
        float length = 0;
        char[] array = s.ToCharArray();
        foreach (char c in array)
        {
            if (isLetter(c))
                length = length + 0.7f;
            else if (System.Char.IsDigit(c))
                length = length + 0.5f;
            else
                length++;                   
        }
        return (int)(length * size);
    }
    private static bool isLetter(char c)
    {
        if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
            return true;
        else
            return false;
    }


    //将字符串转化为数组
    public static void StrToIntArry(string data, ref int[] res)
    {
        
        // On null, res keeps whatever the caller passed in.
        if (data == null)
        {
            return;
        }
        string[] StrArr = data.Split(',');
        res = new int[StrArr.Length];
        for (int i = 0; i < StrArr.Length; i++)
        {
          
 
            res[i] = int.Parse(StrArr[i]);
          
        }
    }

    public static void StrToStringArry(string data, ref string[] res)
    {

        if (data == null)
        {
            return;
        }
        string[] StrArr = data.Split(',');
        res = new string[StrArr.Length];
        for (int i = 0; i < StrArr.Length; i++)
        {
            res[i] = (StrArr[i]);
        }
    }



    public string GetQualityName(int level)
    {
        switch (level)
        {
            case 0:


                break;
            case 1:

            case 2:


            default:

                break;
        }

        return null;
    }

}
