/*
 * Wraps an XmlDocument loaded from a path or a stream and returns the text of the first element
 * with a given tag name.
 */
using System.Xml;

namespace GARRETEC.API.Framework
{
    public class XmlParser
    {
        XmlDocument doc = new XmlDocument();

        public XmlParser(string xmlPath)
        {
            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(xmlPath);
        }

        public XmlParser(System.IO.Stream xmlStream)
        {
            doc.XmlResolver = null;
            doc.Load(xmlStream);
        }

        public string GetNodeValue(string nodeName)
        {
            string result = string.Empty;

            XmlElement root = doc.DocumentElement;
            XmlNodeList nodes = root.GetElementsByTagName(nodeName);

            // Returns an empty string when no element matches. With several matches, only the
            // first one in document order is used, and InnerText includes the text of its
            // descendants.
            if (nodes != null && nodes.Count > 0)
            {
                result = nodes.Item(0).InnerText;
            }

            return result;
        }
    }
}
