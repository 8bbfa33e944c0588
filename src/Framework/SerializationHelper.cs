/*
 * Converts objects to and from XML text with XmlSerializer. Deserialization returns null for an
 * empty string. The reader prohibits DTDs and has no resolver, so a document with a DOCTYPE throws
 * XmlException instead of being read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace GARRETEC.API.Framework
{
    /// <summary>
    /// Summary description for SerializationHelper
    /// </summary>
    public class SerializationHelper
    {
        public static string SerializeObject(object obj)
        {
            // The serializer is built for the runtime type, so a derived object is written with
            // its own members; a null obj throws here.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, obj);
                return textWriter.ToString();
            }
        }

        public static object DeserializeObject(string obj, Type type)
        {
            // Only the empty string is caught; null is not equal to it and makes the StringReader
            // constructor throw ArgumentNullException.
            if (obj == string.Empty)
                return null;
            XmlSerializer serializer = new XmlSerializer(type);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (StringReader textReader = new StringReader(obj))
            using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
            {
                return serializer.Deserialize(xmlReader);
            }
        }
    }
}
