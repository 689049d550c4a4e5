/*
 * Converts objects of any type to and from XML text with XmlSerializer, using UTF-8 both ways so a
 * string from XmlSerialize can be passed back to XmlDeserialize for the same type.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class XMlDesSer
{
    #region 泛型对象的序列化与反序列化

    /// <summary>
    /// 序列化对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj">对象</param>
    /// <returns></returns>
    public static string XmlSerialize<T>(T obj)
    {
        String strResult = String.Empty;
        var xmlser = new XmlSerializer(typeof(T));
        using (var mem = new MemoryStream())
        {
            xmlser.Serialize(mem, obj);
            // ToArray copies every written byte whatever the stream position, so no rewind is
            // needed before decoding.
            strResult = System.Text.Encoding.UTF8.GetString(mem.ToArray());
        }
        return strResult;
    }
    /// <summary>
    /// 反序列化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="xmlString"></param>
    /// <returns></returns>
    public static T XmlDeserialize<T>(string xmlString)
    {
        var target = default(T);
        XmlSerializer xmlr = new XmlSerializer(typeof(T));
        Stream xmlStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlString));
        using (xmlStream)
        using (XmlReader reader = XmlReader.Create(xmlStream))
        {
            // Malformed XML or a root element that does not fit T makes Deserialize throw
            // InvalidOperationException, and nothing here catches it.
            target = (T)xmlr.Deserialize(reader);
        }
        return target;
    }
    #endregion

}
