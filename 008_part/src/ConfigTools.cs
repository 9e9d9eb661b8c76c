/*
 * Parses a comma-separated string into a new int array and assigns it through the ref parameter.
 */
using UnityEngine;
using LitJson;

public class ConfigTools {

    public static void StrToIntArry(string data, ref int[] res)
    {
        string[] strs = data.Split(','); 
        res = new int[strs.Length];
        for (int i=0;i<strs.Length;i++)
        {
            res[i] = int.Parse(strs[i]);
        }
    }
}
