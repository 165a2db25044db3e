/*
 * Converts ModelSettings to and from XML using XmlSerializer. Writing copies the settings onto a
 * fresh object and serializes that copy with no namespace declarations. Reading a file rewinds the
 * stream, then walks past wrapper elements until it reaches the ModelSettings element. After
 * deserializing, the reader fills in a default backend name and initializes the naming settings.
 * Every static entry point goes through one lazily created shared instance.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using System.Xml.Serialization;
using Telerik.OpenAccess.Metadata;
using System.Reflection;
using System.Xml.Schema;
using System.IO;

namespace Telerik.Data.Dsl
{
    public class ModelSettingsSerializer
    {
        public const string ModelSettingsXmlName = "ModelSettings";


        /// <summary>
        /// Created on the first access of Instance and reused by every static call after that.
        /// </summary>
        private static ModelSettingsSerializer instance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ModelSettingsSerializer Instance
        {
            [DebuggerStepThrough]
            get
            {
                if (instance == null)
                {
                    instance = new ModelSettingsSerializer();
                }
                return instance;
            }
        }

        public static void Serialize(ModelSettings settings, XmlWriter writer)
        {
            Instance.SerializeCore(settings, writer);
        }
        public static void Serialize(SerializationContext serializationContext, ModelSettings settings, XmlWriter writer, string elementName)
        {
            if (!string.Equals(ModelSettingsXmlName, elementName, StringComparison.InvariantCulture))
            {
                new ArgumentOutOfRangeException("elementName", elementName, "Expected element name is different form the provided.");
            }

            Instance.SerializeCore(settings, writer);
        }
        internal void SerializeCore(SerializationContext serializationContext, ModelSettings settings, XmlWriter writer, string elementName)
        {

            XmlSerializer ser = CreateXmlSerializer();

            var namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            namespaces.Add("", "");

            // The copy is shallow. Property values are assigned as they are, so reference-typed
            // properties still point at the same objects that settings uses.
            var clone = CloneModelSettings(settings);
            ser.Serialize(writer, clone, namespaces);
        }
        internal void SerializeCore(ModelSettings settings, XmlWriter writer)
        {
            SerializeCore(null, settings, writer, string.Empty);
        }

        public static ModelSettings Deserialize(FileStream fileStream)
        {
            // Rewinding lets a stream whose position was moved by an earlier read or write be
            // parsed from its start.
            if (fileStream.Position != 0)
            {
                fileStream.Position = 0;
            }
            using (XmlReader reader = XmlReader.Create(fileStream, new XmlReaderSettings()))
            {
                Instance.PositionReader(reader);
                return Instance.DeserializeCore(reader);
            }
        }


        public static ModelSettings Deserialize(XmlReader reader)
        {
            return Instance.DeserializeCore(reader);
        }

        /// <summary>
        /// Leaves the reader on the ModelSettings start element. The rlinq and Runtime elements are
        /// entered through SkipToFirstChild, so ModelSettings nested inside them can be reached.
        /// Any other element is passed to Skip. The loop also stops at end of stream or on a
        /// non-element node, and deserialization then starts from wherever the reader stands.
        /// </summary>
        private void PositionReader(XmlReader reader)
        {
            //Read to first element
            reader.Read();
            //Move to element content
            reader.MoveToContent();

            while (!reader.EOF && reader.NodeType == XmlNodeType.Element)
            {                
                if (reader.LocalName == ModelSettingsXmlName) 
                {
                    //Found first subnode
                    break;
                }
                //Skip elements that does not match our schema
                if (reader.LocalName == "rlinq" || reader.LocalName == "Runtime")
                {
                    //Skip to child
                    SerializationUtilities.SkipToFirstChild(reader);
                }
                else
                {
                    SerializationUtilities.Skip(reader);
                }
            }
        }

        internal ModelSettings DeserializeCore(XmlReader reader)
        {
            ModelSettings settings = null;

            // MoveToContent moves past whitespace, comments and the declaration, so the serializer
            // starts on an element.
            reader.MoveToContent();

            XmlSerializer ser = CreateXmlSerializer();
            // If the result is not a ModelSettings, the as cast yields null. Post-processing then
            // returns at once and null is returned to the caller.
            settings = ser.Deserialize(reader) as ModelSettings;
            PostProccessModelSettings(settings);

            return settings;
        }

        private void PostProccessModelSettings(ModelSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            // A default is set only when a configuration object exists but its Backend is null or
            // empty. For example, a Backend of "" becomes "mssql", while an existing value such as
            // "oracle" is kept.
            if (settings.BackendConfigurationSettings.BackendConfiguration != null &&
                string.IsNullOrEmpty(settings.BackendConfigurationSettings.BackendConfiguration.Backend))
            {
                settings.BackendConfigurationSettings.BackendConfiguration.Backend = "mssql";
            }

            ModelNamingSettings.InitializeNamingSettingsForModelSettings(settings.NamingSettings);
        }

        internal ModelSettings CloneModelSettings(ModelSettings settings)
        {
            ModelSettings clone = new ModelSettings();

           
            if (settings != null)
            {
                // Copies only public instance properties that have both a getter and a setter.
                // Read-only or write-only properties keep the values the new ModelSettings starts
                // with.
                PropertyInfo[] clonedProperties = clone.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (var property in clonedProperties)
                {
                    if (property.CanRead && property.CanWrite)
                    {
                        var value = property.GetValue(settings, null);
                        property.SetValue(clone, value, null);
                    }
                }
            }

            return clone;
        }

        private XmlSerializer CreateXmlSerializer()
        {
            // The empty default namespace means elements are written and expected without an XML
            // namespace.
            XmlSerializer ser = new XmlSerializer(typeof(ModelSettings), string.Empty);               
            return ser;
        }
    }
}
