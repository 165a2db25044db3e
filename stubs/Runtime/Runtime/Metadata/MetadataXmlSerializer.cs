// Stands in for the data-access runtime's metadata XML serializer: writes a container's tables,
// views, procedures, interfaces and persistent types (with their plain-valued properties) as XML
// and reads them back, linking members to columns and types to tables by id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public class MetadataXmlSerializer
    {
        private const string ContainerElement = "orm";
        private const string ItemElement = "Item";
        private const string KindAttribute = "Kind";

        private static readonly MetadataXmlSerializer instance = new MetadataXmlSerializer();

        public static MetadataXmlSerializer Instance
        {
            get { return instance; }
        }

        /// <summary>Writes the container; with writeDefaults false, properties at their type's default value are left out.</summary>
        public void SerializeToWriter(MetadataContainer container, XmlWriter writer, bool writeDefaults)
        {
            writer.WriteStartElement(ContainerElement);
            WriteProperties(container, writer, writeDefaults);
            IEnumerable<MetaItem> items = container.Tables.Cast<MetaItem>().Concat(container.Views).Concat(container.StoredProcedures)
                .Concat(container.Interfaces).Concat(container.PersistentTypes);
            foreach (MetaItem item in items)
            {
                WriteItem(item, writer, writeDefaults);
            }
            writer.WriteEndElement();
        }

        /// <summary>Reads a container written by SerializeToWriter; the reader is left after its end.</summary>
        public MetadataContainer DeserializeFromReader(XmlReader reader)
        {
            reader.MoveToContent();
            XmlElement element = (XmlElement)new XmlDocument().ReadNode(reader);
            MetadataContainer container = new MetadataContainer();
            ReadProperties(container, element);
            Dictionary<Guid, MetaItem> byId = new Dictionary<Guid, MetaItem>();
            List<KeyValuePair<MetaItem, XmlElement>> read = new List<KeyValuePair<MetaItem, XmlElement>>();
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                MetaItem item = ReadItem(child, byId, read);
                if (item is MetaView)
                {
                    container.Views.Add((MetaView)item);
                }
                else if (item is MetaTable)
                {
                    container.Tables.Add((MetaTable)item);
                }
                else if (item is MetaStoredProcedure)
                {
                    container.StoredProcedures.Add((MetaStoredProcedure)item);
                }
                else if (item is MetaInterface)
                {
                    container.Interfaces.Add((MetaInterface)item);
                }
                else if (item is MetaPersistentType)
                {
                    container.PersistentTypes.Add((MetaPersistentType)item);
                }
            }
            foreach (KeyValuePair<MetaItem, XmlElement> pair in read)
            {
                MetaItem target;
                string tableId = pair.Value.GetAttribute("Table");
                string columnId = pair.Value.GetAttribute("Column");
                if (pair.Key is MetaPersistentType && tableId.Length > 0 && byId.TryGetValue(new Guid(tableId), out target))
                {
                    ((MetaPersistentType)pair.Key).Table = (MetaTable)target;
                }
                if (pair.Key is MetaPrimitiveMember && columnId.Length > 0 && byId.TryGetValue(new Guid(columnId), out target))
                {
                    ((MetaPrimitiveMember)pair.Key).Column = (MetaColumn)target;
                }
            }
            return container;
        }

        private static void WriteItem(MetaItem item, XmlWriter writer, bool writeDefaults)
        {
            writer.WriteStartElement(ItemElement);
            writer.WriteAttributeString(KindAttribute, item.GetType().FullName);
            WriteProperties(item, writer, writeDefaults);
            MetaPersistentType type = item as MetaPersistentType;
            if (type != null && type.Table != null)
            {
                writer.WriteAttributeString("Table", type.Table.Id.ToString());
            }
            MetaPrimitiveMember member = item as MetaPrimitiveMember;
            if (member != null)
            {
                if (member.Column != null)
                {
                    writer.WriteAttributeString("Column", member.Column.Id.ToString());
                }
                MetaPrimitiveType memberType = member.MemberType as MetaPrimitiveType;
                if (memberType != null && memberType.ClrType != null)
                {
                    writer.WriteAttributeString("ClrType", memberType.ClrType.AssemblyQualifiedName);
                }
            }
            foreach (MetaItem child in ChildrenOf(item))
            {
                WriteItem(child, writer, writeDefaults);
            }
            writer.WriteEndElement();
        }

        private static IEnumerable<MetaItem> ChildrenOf(MetaItem item)
        {
            if (item is MetaTable)
            {
                return ((MetaTable)item).Columns.Cast<MetaItem>();
            }
            if (item is MetaStoredProcedure)
            {
                return ((MetaStoredProcedure)item).Parameters.Cast<MetaItem>();
            }
            if (item is MetaPersistentType)
            {
                return ((MetaPersistentType)item).Members.OfType<MetaPrimitiveMember>().Cast<MetaItem>();
            }
            return Enumerable.Empty<MetaItem>();
        }

        private static MetaItem ReadItem(XmlElement element, Dictionary<Guid, MetaItem> byId, List<KeyValuePair<MetaItem, XmlElement>> read)
        {
            Type kind = typeof(MetaItem).Assembly.GetType(element.GetAttribute(KindAttribute), true);
            MetaItem item = (MetaItem)Activator.CreateInstance(kind);
            ReadProperties(item, element);
            byId[item.Id] = item;
            read.Add(new KeyValuePair<MetaItem, XmlElement>(item, element));
            string clrType = element.GetAttribute("ClrType");
            if (item is MetaPrimitiveMember && clrType.Length > 0)
            {
                ((MetaPrimitiveMember)item).MemberType = new MetaPrimitiveType(Type.GetType(clrType, false));
            }
            foreach (XmlElement childElement in element.ChildNodes.OfType<XmlElement>())
            {
                MetaItem child = ReadItem(childElement, byId, read);
                if (item is MetaTable)
                {
                    ((MetaColumn)child).Table = (MetaTable)item;
                }
                else if (item is MetaStoredProcedure)
                {
                    ((MetaStoredProcedure)item).Parameters.Add((MetaStoredProcedureParameter)child);
                }
                else if (item is MetaPersistentType)
                {
                    ((MetaPersistentType)item).Members.Add((MetaMember)child);
                }
            }
            return item;
        }

        private static IEnumerable<PropertyInfo> PlainProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && IsPlain(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(decimal);
        }

        private static void WriteProperties(object item, XmlWriter writer, bool writeDefaults)
        {
            foreach (PropertyInfo property in PlainProperties(item.GetType()))
            {
                object value = property.GetValue(item, null);
                if (value == null || (!writeDefaults && property.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(property.PropertyType))))
                {
                    continue;
                }
                writer.WriteAttributeString(property.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private static void ReadProperties(object item, XmlElement element)
        {
            foreach (PropertyInfo property in PlainProperties(item.GetType()))
            {
                XmlAttribute attribute = element.Attributes[property.Name];
                if (attribute == null)
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = type == typeof(Guid) ? new Guid(attribute.Value)
                    : type.IsEnum ? Enum.Parse(type, attribute.Value)
                    : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture);
                property.SetValue(item, value, null);
            }
        }
    }
}
