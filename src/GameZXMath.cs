/*
 * Writes integers into byte arrays least significant byte first and builds strings from them, such
 * as dotted IP text and left-padded values.
 */
using UnityEngine;
using System;

public class GameZXMath
{
    /// <summary>
    /// Returns false without writing when the array holds fewer than two bytes; otherwise it stores
    /// the value low byte first from dataIndex on, so 0x1234 becomes 0x34 then 0x12.
    /// </summary>
    public static bool Ushort16ToBytes(UInt16 value, byte[] data, int dataIndex)
    {
        int n = 2;
        if (data.Length < n) return false;
        for (int i = 0; i < n; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }
    public static bool Ushort16ToBytes(UInt16 value, byte[] data)
    {
        return Ushort16ToBytes(value, data, 0);
    }

    //short short16
    public static bool Short16ToBytes(Int16 value, byte[] data, int dataIndex)
    {
        int n = 2;
        if (data.Length < n) return false;
        for (int i = 0; i < n; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }
    public static bool Short16ToBytes(Int16 value, byte[] data)
    {
        return Short16ToBytes(value, data, 0);
    }
    //Int32 i32
    public static bool Int32ToBytes(Int32 value, byte[] data, int dataIndex)
    {
        int n = 4;
        if (data.Length < n) return false;
        for (int i = 0; i < n; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }
    public static bool Int32ToBytes(Int32 value, byte[] data)
    {
        return Int32ToBytes(value, data, 0);
    }

    //long 64
    public static bool LongToBytes(Int64 value, byte[] data, int dataIndex)
    {
        int n = 8;
        if (data.Length < n) return false;
        for (int i = 0; i < n; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }
    public static bool LongToBytes(Int64 value, byte[] data)
    {
        return LongToBytes(value, data, 0);
    }

    /// <summary>
    /// Byte 0 of the low-first layout is printed first, so ip 0x0100007F prints as 127.0.0.1.
    /// </summary>
    public static string IP2String(Int32 ip)
    {
        string ipstr;
        byte[] data = new byte[4];
        Int32ToBytes(ip, data);
        ipstr = data[0].ToString();
        for (int i = 1; i < data.Length; i++)
        {
            ipstr += "." + data[i].ToString();
        }
        return ipstr;
    }

    //左侧填充字符串到指定长度
    public static string FillString(string str, int Maxlen, string fill)
    {
        string ostr = string.Empty;

        int slen = str.Length;
        // Adds fill once per missing character, so FillString("7", 3, "0") gives "007". A str
        // already at or over Maxlen is returned unpadded, and a fill longer than one character
        // makes the result exceed Maxlen.
        for (int i = 0; i < Maxlen - slen; i++)
        {
            ostr += fill;
        }

        return ostr + str;
    }
}
