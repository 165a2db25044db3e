/*
 * Writes objects to XML and reads them back with XmlSerializer, either through a file or through
 * an in-memory string. Serialization always uses the object's runtime type, so the caller must
 * pass that same type when deserializing. Both read paths take their reader settings from
 * CreateSafeReaderSettings. The string path uses the UTF-8 helpers at the end, so text and bytes
 * round-trip in the same encoding.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provides methods for object serialisation.
    /// </summary>
    public static class XmlPersistenceUtility
    {
        /// <summary>
        /// Objects serialization to xml.
        /// </summary>
        /// <param name="aFileName">Name of the file.</param>
        /// <param name="aToBeSerialized">Object to be serialized.</param>
        public static void Serialize(string aFileName, object aToBeSerialized)
        {
            if (string.IsNullOrEmpty(aFileName))
            {
                throw new ArgumentNullException("aFileName", "Cannot be null.");
            }

            if (aToBeSerialized == null)
            {
                throw new ArgumentNullException("aToBeSerialized", "Cannot be null.");
            }
            // StreamWriter creates the file, or overwrites an existing one, and writes UTF-8. The
            // using block closes the file even if serialization throws.
            using (StreamWriter sw = new StreamWriter(aFileName))
            {
                XmlSerializer serializer = new XmlSerializer(aToBeSerialized.GetType());
                serializer.Serialize(sw, aToBeSerialized);
            }
        }

        /// <summary>
        /// Deserializes the specified object from file.
        /// </summary>
        /// <param name="aFileName">Name of the file.</param>
        /// <param name="aTypeOfDeserializedObject">The type of the deserialized object.</param>
        /// <returns>The deserialized object.</returns>
        public static object Deserialize(string aFileName, Type aTypeOfDeserializedObject)
        {
            if (string.IsNullOrEmpty(aFileName))
            {
                throw new ArgumentNullException("aFileName", "Cannot be null.");
            }

            // A missing file returns null instead of throwing, so callers must check the result.
            if (File.Exists(aFileName))
            {
                using (StreamReader sr = new StreamReader(aFileName))
                using (XmlReader reader = XmlReader.Create(sr, CreateSafeReaderSettings()))
                {
                    XmlSerializer serializer = new XmlSerializer(aTypeOfDeserializedObject);
                    // XmlSerializer wraps errors in the document, such as a root element that does
                    // not match the given type, in InvalidOperationException.
                    return serializer.Deserialize(reader);
                }
            }

            return null;
        }

        /// <summary>
        /// Serializes the object as string.
        /// </summary>
        /// <param name="aToBeSerialized">Object to serialize.</param>
        /// <returns>Xml string of the object.</returns>
        public static string SerializeAsString(object aToBeSerialized)
        {
            if (aToBeSerialized == null)
            {
                throw new ArgumentNullException("aToBeSerialized", "Cannot be null.");
            }

            using (MemoryStream memoryStream = new MemoryStream())
            using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
            {
                XmlSerializer serializer = new XmlSerializer(aToBeSerialized.GetType());
                serializer.Serialize(xmlWriter, aToBeSerialized);
                // The XML declaration names utf-8 because the writer was built with that encoding.
                // The bytes are decoded back with the same encoding.
                return UTF8ByteArrayToString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes the object from string.
        /// </summary>
        /// <param name="xml">The xml.</param>
        /// <param name="aTypeOfDeserializedObject">The type of the deserialized object.</param>
        /// <returns>Deserializted object.</returns>
        public static object DeserializeFromString(string xml, Type aTypeOfDeserializedObject)
        {
            // A null xml makes GetBytes throw ArgumentNullException before any reader is created.
            using (MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xml)))
            using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
            using (XmlReader reader = XmlReader.Create(memoryStream, CreateSafeReaderSettings()))
            {
                XmlSerializer serializer = new XmlSerializer(aTypeOfDeserializedObject);
                return serializer.Deserialize(reader);
            }
        }

        private static XmlReaderSettings CreateSafeReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document that contains a DTD makes the reader throw XmlException. With no
            // XmlResolver, no external resource is fetched while reading.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            return settings;
        }

        private static String UTF8ByteArrayToString(Byte[] characters)
        {
            // The default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of
            // throwing.
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        private static Byte[] StringToUTF8ByteArray(string xml)
        {
            // GetBytes adds no byte order mark, so the array holds only the encoded text.
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(xml);
            return byteArray;
        }
    }
}
