using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads XML text assets from Resources into serializable classes.
/// </summary>
public static class XmlIO
{
    /// <summary>
    /// Loads the text asset at the Resources path name (no extension) and deserializes it into T.
    /// </summary>
    public static T LoadXml<T>(string name)
    {
        TextAsset asset = Resources.Load(name) as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
