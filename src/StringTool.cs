/*
 * Two static helpers that cut a string to at most length characters; a null source or negative
 * length throws in both.
 */
using UnityEngine;

public class StringTool 
{

    public static string Truncate(string source, int length)
    {
        if (source.Length > length)
        {
            source = source.Substring(0, length);
        }
        return source;
    }

    public static string Truncate2(string source, int length)
    {
        return source.Substring(0, System.Math.Min(length, source.Length));
    }
}
