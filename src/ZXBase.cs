/*
 * Static helpers for strings: copying a slice of a string array, hashing text to a lowercase hex
 * MD5 digest, and checking text against a regular expression plus length bounds.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

/// <summary>
/// 数据处理基类
/// </summary>
public class ZXBase
{
    /// <summary>
    /// Both indices are inclusive: Source {a,b,c,d} with 1 and 2 gives {b,c}, and EndIndex equal to
    /// StartIndex minus one gives an empty array.
    /// </summary>
    public static string[] SplitArray(string[] Source, int StartIndex, int EndIndex)
    {
        string[] target = new string[EndIndex - StartIndex + 1];
        for (int i = 0; i <= EndIndex - StartIndex; i++)
        {
            target[i] = Source[i + StartIndex];
        }
        return target;
    }

    /// <summary> 
    /// md5加密 32位
    /// </summary> 
    /// <param name="inputString">要加密的字符串</param> 
    /// <returns>返回加密字符串</returns> 
    public static string getMD5String(string inputString)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        // The text is encoded as ASCII, so characters outside that range become question marks
        // before hashing.
        byte[] md5data = md5.ComputeHash(Encoding.ASCII.GetBytes(inputString));

        StringBuilder strBuilder = new StringBuilder(60);
        // Each of the 16 hash bytes becomes two hex digits, giving a 32-character result.
        for (int i = 0; i < md5data.Length; i++)
            strBuilder.AppendFormat("{0:x2}", md5data[i]);//格式化为小写十六进制

        return strBuilder.ToString();
    }

    /// <summary>正则表达式验证，并检查文本长度</summary>
    /// <param name="key">正则表达式</param>
    /// <param name="input">内容</param>
    /// <param name="length_min">要比较的最小的长度</param>
    /// <param name="length_max">要比较的最大的长度</param>
    /// <returns></returns>
    public static bool CheckKey(string key, string input, int length_min, int length_max)
    {
        if (length_min < 0 || key == string.Empty)
        {
            return false;
        }

        // Bounds are inclusive: with 6 and 16, a 5-character input fails here while a 16-character
        // one goes on to the regex.
        if (input.Length < length_min || input.Length > length_max)
        {
            return false;
        }
        // Regex.Match succeeds on a match anywhere in the input, so the pattern needs its own
        // anchors to test the whole text.
        Match m = Regex.Match(input, key);
        return m.Success;
    }
}
