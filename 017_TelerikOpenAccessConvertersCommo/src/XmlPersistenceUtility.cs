namespace Telerik.OpenAccess.Converters.Common
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides methods for serializing and deserializing objects.
    /// </summary>
    public static class XmlPersistenceUtility
    {
        /// <summary>
        /// Serializes specified object with the <see cref="XmlSerializer"/> to the specified file.
        /// </summary>
        /// <param name="aFileName">Specifies the name of the file, where the serialized object will be saved to.</param>
        /// <param name="aToBeSerialized">Specifies the object to be serialized via <see cref="XmlSerializer"/>.</param>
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
            
            // StreamWriter overwrites an existing file rather than appending.
            using (var eventsFile = new StreamWriter(aFileName))
            {
                var xmlSerializer = new XmlSerializer(aToBeSerialized.GetType());
                xmlSerializer.Serialize(eventsFile, aToBeSerialized);
            }
        }

        /// <summary>
        /// Deserializes the object stored in the specified file via the <see cref="XmlSerializer"/>.
        /// </summary>
        /// <param name="aFileName">Specifies the file from which the object is to be read.</param>
        /// <param name="aTypeOfDeserializedObject">Specifies the type of the deserialized object.</param>
        /// <returns>Returns the deserialized object.</returns>
        public static object Deserialize(string aFileName, Type aTypeOfDeserializedObject)
        {
            if (string.IsNullOrEmpty(aFileName))
            {
                throw new ArgumentNullException("aFileName", "Cannot be null.");
            }
            
            if (File.Exists(aFileName))
            {
                using (System.IO.Stream stream = System.IO.File.Open(aFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    return Deserialize(stream, aTypeOfDeserializedObject);
                }
            }
            else
            {
                // A missing file gives null rather than an exception, so callers must check for
                // null.
                return null;
            }            
        }

        /// <summary>
        /// Deserializes the object stored in the specified stream via the <see cref="XmlSerializer"/>.
        /// </summary>
        /// <param name="stream">Specifies the stream from which the object is to be read.</param>
        /// <param name="aTypeOfDeserializedObject">Specifies the type of the deserialized object.</param>
        /// <returns>Returns the deserialized object.</returns>
        public static object Deserialize(Stream stream, Type aTypeOfDeserializedObject)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "Cannot be null.");
            }

            var xmlSerializer = new XmlSerializer(aTypeOfDeserializedObject);
            // DTDs are rejected and no external resources are resolved while reading the XML.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var xmlReader = XmlReader.Create(stream, readerSettings))
            {
                return xmlSerializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Serializes specified object with the <see cref="XmlSerializer"/>.
        /// </summary>
        /// <param name="aToBeSerialized">Specifies the object to be serialized via <see cref="XmlSerializer"/>.</param>
        /// <returns>Returns string which contains the serialized object.</returns>
        public static string SerializeAsString(object aToBeSerialized)
        {
            if (aToBeSerialized == null)
            {
                throw new ArgumentNullException("aToBeSerialized", "Cannot be null.");
            }

            using (var memoryStream = new MemoryStream())
            using (var xmlTextWriter = new XmlTextWriter(memoryStream, new System.Text.UTF8Encoding(false)))
            {
                var xmlSerializer = new XmlSerializer(aToBeSerialized.GetType());
                xmlSerializer.Serialize(xmlTextWriter, aToBeSerialized);
                // The memory stream is read after Serialize returns, while the writer is still
                // open.
                return UTF8ByteArrayToString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes the object stored in the specified string via the <see cref="XmlSerializer"/>.
        /// </summary>
        /// <param name="xml">Specifies the xml string from which the object is to be deserialized.</param>
        /// <param name="aTypeOfDeserializedObject">Specifies the type of the deserialized object.</param>
        /// <returns>Returns the deserialized object.</returns>
        public static object DeserializeFromString(string xml, Type aTypeOfDeserializedObject)
        {   
            // Deserializes straight from the memory stream, so the reader settings used for the
            // stream overload are not applied here.
            using (var memoryStream = new MemoryStream(XmlPersistenceUtility.StringToUTF8ByteArray(xml)))
            using (var xmlTextWriter = new XmlTextWriter(memoryStream, new System.Text.UTF8Encoding(false)))
            {
                var xmlSerializer = new XmlSerializer(aTypeOfDeserializedObject);
                return xmlSerializer.Deserialize(memoryStream);
            }
        }
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        private static byte[] StringToUTF8ByteArray(string xml)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(xml);
            return byteArray;
        }
    }
}
