/*
 * Test helpers that reach the running service from outside. Soap writes a SOAP 1.1 envelope around
 * an XmlSerializer-written request, posts it over HTTP to a local .asmx page and deserializes the
 * element named after the method plus "Result". Db runs one parameterized query against the
 * service's database and returns a single value. Tests pair the two: they call a web method and
 * then check its effect in the tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GARRETEC.API.Tests
{
    /// <summary>
    /// Calls a web method of the running service (./test.sh starts it) as a SOAP 1.1 client does.
    /// </summary>
    public static class Soap
    {
        /// <summary>
        /// The same namespace goes into the method element, both serializer roots and the
        /// SOAPAction header, so changing it here changes all three together.
        /// </summary>
        const string Namespace = "http://www.aldalio.com/";
        const string EnvelopeNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Writes the envelope, posts it and returns the deserialized Result element. It returns
        /// default(TResponse) when the reply has no such element, and throws
        /// InvalidOperationException carrying the faultstring when the service answers with an HTTP
        /// error body.
        /// </summary>
        public static TResponse Call<TResponse>(string endpoint, string method, object request)
        {
            StringBuilder envelope = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(envelope))
            {
                writer.WriteStartElement("soap", "Envelope", EnvelopeNamespace);
                writer.WriteStartElement("soap", "Body", EnvelopeNamespace);
                writer.WriteStartElement(method, Namespace);
                // The request is written as a "request" element in the service namespace, so the
                // body holds method > request > fields.
                Serializer(request.GetType(), "request").Serialize(writer, request);
                // Closes the method, Body and Envelope elements in reverse order of opening.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // endpoint is the page name without its .asmx extension.
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:8080/" + endpoint + ".asmx");
            http.Method = "POST";
            http.ContentType = "text/xml; charset=utf-8";
            // SOAP 1.1 expects the SOAPAction value in double quotes, here the namespace followed
            // directly by the method name.
            http.Headers.Add("SOAPAction", "\"" + Namespace + method + "\"");
            // An XmlWriter over a StringBuilder declares utf-16 because .NET strings are UTF-16,
            // but the bytes sent are UTF-8, so the declaration is rewritten to match the bytes and
            // the content type.
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));
            using (Stream stream = http.GetRequestStream())
                stream.Write(body, 0, body.Length);

            XmlDocument reply = new XmlDocument();
            try
            {
                using (WebResponse response = http.GetResponse())
                    reply.Load(response.GetResponseStream());
            }
            catch (WebException e) when (e.Response != null)
            {
                // Only WebExceptions that carry a response, such as the HTTP 500 a SOAP fault
                // comes with, reach here. The body is parsed and its first faultstring becomes the
                // message, while failures with no response propagate unchanged.
                reply.Load(e.Response.GetResponseStream());
                throw new InvalidOperationException(reply.GetElementsByTagName("faultstring")[0].InnerText);
            }
            // XmlNodeList returns null for an index past its end, so a missing Result element
            // yields null here instead of throwing.
            XmlNode result = reply.GetElementsByTagName(method + "Result", Namespace)[0];
            if (result == null)
                return default(TResponse);
            // The serializer's root is named after the Result element so it accepts this node,
            // which is read in place through an XmlNodeReader.
            return (TResponse)Serializer(typeof(TResponse), method + "Result").Deserialize(new XmlNodeReader(result));
        }

        static XmlSerializer Serializer(Type type, string element)
        {
            // Builds a serializer whose root name is chosen per call, in the service namespace,
            // with no extra known types.
            return new XmlSerializer(type, null, new Type[0], new XmlRootAttribute(element) { Namespace = Namespace }, Namespace);
        }
    }

    /// <summary>
    /// The database of the running service, through the SQL Server stand-in.
    /// </summary>
    public static class Db
    {
        const string ConnectionString = "Data Source=127.0.0.1,11433;Initial Catalog=bms;User ID=bms;Password=bms;Encrypt=False";

        public static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
