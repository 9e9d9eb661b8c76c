/*
 * Converts text to and from Base64 of its UTF-8 bytes; Decode returns the input unchanged when it
 * is not valid Base64.
 */
using System;
using System.Text;

public class MD5Code
{
    public static string Encode(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    public static string Decode(string text)
    {
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
        catch (FormatException)
        {
            return text;
        }
    }
}
