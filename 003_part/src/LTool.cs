/*
 * Deserializes XML text into a T with XmlSerializer and reports success as a bool.
 */
using System;
using System.IO;
using System.Xml.Serialization;

public class LTool
{
    /// <summary>
    /// 配置是模型类型经XmlSerializer序列化的XML
    /// </summary>
    public static bool OpenSerializedInfoByContent<T>(string content, ref T info)
    {
        // Null or empty content returns false without touching info.
        if (string.IsNullOrEmpty(content))
        {
            return false;
        }
        try
        {
            // A leading byte-order-mark character is stripped before parsing.
            using (StringReader reader = new StringReader(content.TrimStart('\uFEFF')))
            {
                info = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            return true;
        }
        catch (Exception e)
        {
            // On a parse error the failure is logged, and info keeps its previous value.
            Log.e("OpenSerializedInfoByContent " + typeof(T).Name + ": " + e.Message);
            return false;
        }
    }
}
