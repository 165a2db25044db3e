// Stands in for the data-access runtime's metadata XML serializer: writes a container's tables
// (with their columns and constraints), views, procedures, interfaces and persistent types (with
// their primitive and navigation members and the interfaces they implement), associations, with
// their plain-valued properties, as XML and reads them back, linking the items they refer to (a
// type's table, a member's column, an association's ends, a constraint's tables and columns) by id.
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
        private const string PartElement = "Part";

        /// <summary>The properties that name an item's parent (set by reading it as a child) or that the association's ends set.</summary>
        private static readonly string[] ParentProperties = { "DeclaringType", "SourceTable", "DeclaringProcedure", "MetaDataContainer", "Association" };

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
                .Concat(container.Interfaces).Concat(container.PersistentTypes).Concat(container.Associations);
            foreach (MetaItem item in items)
            {
                WriteItem(item, null, writer, writeDefaults);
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
                else if (item is MetaAssociation)
                {
                    container.Associations.Add((MetaAssociation)item);
                }
            }
            foreach (KeyValuePair<MetaItem, XmlElement> pair in read)
            {
                ReadReferences(pair.Key, pair.Value, byId);
                MetaConstraint constraint = pair.Key as MetaConstraint;
                if (constraint != null)
                {
                    constraint.SourceColumns.AddRange(ReadReferenceList(pair.Value.GetAttribute("SourceColumns"), byId).OfType<MetaColumn>());
                    constraint.DestinationColumns.AddRange(ReadReferenceList(pair.Value.GetAttribute("DestinationColumns"), byId).OfType<MetaColumn>());
                    container.Constraints.Add(constraint);
                }
                IList<MetaInterface> interfaces = InterfacesOf(pair.Key);
                foreach (MetaInterface implemented in interfaces == null ? new MetaInterface[0] : ReadReferenceList(pair.Value.GetAttribute("Interfaces"), byId).OfType<MetaInterface>())
                {
                    interfaces.Add(implemented);
                }
                MetaAssociation association = pair.Key as MetaAssociation;
                foreach (XmlElement partElement in association == null ? new XmlElement[0] : pair.Value.ChildNodes.OfType<XmlElement>().Where(e => e.Name == PartElement))
                {
                    MetaAssociationPart part = new MetaAssociationPart((AssociationPartType)Enum.Parse(typeof(AssociationPartType), partElement.GetAttribute("AssociationPartType")), null, null);
                    ReadReferences(part, partElement, byId);
                    association.AssociationParts.Add(part);
                }
            }
            // The schemas are those that the tables, views and procedures read name.
            MetadataWorker.UpdateSchemasCollection(container);
            return container;
        }

        private static void WriteItem(MetaItem item, MetaItem parent, XmlWriter writer, bool writeDefaults)
        {
            writer.WriteStartElement(ItemElement);
            writer.WriteAttributeString(KindAttribute, item.GetType().FullName);
            WriteProperties(item, writer, writeDefaults);
            WriteReferences(item, parent, writer);
            MetaConstraint constraint = item as MetaConstraint;
            if (constraint != null)
            {
                writer.WriteAttributeString("SourceColumns", string.Join(" ", constraint.SourceColumns.Select(c => c.Id)));
                writer.WriteAttributeString("DestinationColumns", string.Join(" ", constraint.DestinationColumns.Select(c => c.Id)));
            }
            IList<MetaInterface> interfaces = InterfacesOf(item);
            if (interfaces != null && interfaces.Count > 0)
            {
                writer.WriteAttributeString("Interfaces", string.Join(" ", interfaces.Select(i => i.Id)));
            }
            MetaAssociation association = item as MetaAssociation;
            foreach (MetaAssociationPart part in association == null ? new MetaAssociationPart[0] : association.AssociationParts.ToArray())
            {
                writer.WriteStartElement(PartElement);
                writer.WriteAttributeString("AssociationPartType", part.AssociationPartType.ToString());
                WriteReferences(part, null, writer);
                writer.WriteEndElement();
            }
            MetaPrimitiveMember member = item as MetaPrimitiveMember;
            if (member != null)
            {
                MetaPrimitiveType memberType = member.MemberType as MetaPrimitiveType;
                if (memberType != null && memberType.ClrType != null)
                {
                    writer.WriteAttributeString("ClrType", memberType.ClrType.AssemblyQualifiedName);
                }
            }
            foreach (MetaItem child in ChildrenOf(item))
            {
                WriteItem(child, item, writer, writeDefaults);
            }
            writer.WriteEndElement();
        }

        /// <summary>The interfaces that a persistent type or an interface implements.</summary>
        private static IList<MetaInterface> InterfacesOf(MetaItem item)
        {
            return item is MetaPersistentType ? ((MetaPersistentType)item).Interfaces : item is MetaInterface ? ((MetaInterface)item).Interfaces : null;
        }

        private static IEnumerable<MetaItem> ChildrenOf(MetaItem item)
        {
            if (item is MetaTable)
            {
                return ((MetaTable)item).Columns.Cast<MetaItem>().Concat(((MetaTable)item).Constraints);
            }
            if (item is MetaStoredProcedure)
            {
                return ((MetaStoredProcedure)item).Parameters.Cast<MetaItem>();
            }
            if (item is MetaType)
            {
                return ((MetaType)item).Members.Cast<MetaItem>();
            }
            return Enumerable.Empty<MetaItem>();
        }

        private static MetaItem ReadItem(XmlElement element, Dictionary<Guid, MetaItem> byId, List<KeyValuePair<MetaItem, XmlElement>> read)
        {
            Type kind = typeof(MetaItem).Assembly.GetType(element.GetAttribute(KindAttribute), true);
            ConstructorInfo constructor = kind.GetConstructor(Type.EmptyTypes) ?? kind.GetConstructors()[0];
            MetaItem item = (MetaItem)constructor.Invoke(constructor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
            ReadProperties(item, element);
            byId[item.Id] = item;
            read.Add(new KeyValuePair<MetaItem, XmlElement>(item, element));
            string clrType = element.GetAttribute("ClrType");
            if (item is MetaPrimitiveMember && clrType.Length > 0)
            {
                ((MetaPrimitiveMember)item).MemberType = new MetaPrimitiveType(Type.GetType(clrType, false));
            }
            foreach (XmlElement childElement in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == ItemElement))
            {
                MetaItem child = ReadItem(childElement, byId, read);
                if (child is MetaConstraint)
                {
                    ((MetaConstraint)child).SourceTable = (MetaTable)item;
                }
                else if (item is MetaTable)
                {
                    ((MetaColumn)child).Table = (MetaTable)item;
                }
                else if (item is MetaStoredProcedure)
                {
                    ((MetaStoredProcedure)item).Parameters.Add((MetaStoredProcedureParameter)child);
                }
                else if (item is MetaType)
                {
                    ((MetaType)item).Members.Add((MetaMember)child);
                }
            }
            return item;
        }

        /// <summary>The properties that refer to another item of the model, but for the item's parent.</summary>
        private static IEnumerable<PropertyInfo> ReferenceProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && typeof(MetaItem).IsAssignableFrom(p.PropertyType) && !ParentProperties.Contains(p.Name));
        }

        private static void WriteReferences(object item, MetaItem parent, XmlWriter writer)
        {
            foreach (PropertyInfo property in ReferenceProperties(item.GetType()))
            {
                MetaItem value = (MetaItem)property.GetValue(item, null);
                if (value != null && value != parent)
                {
                    writer.WriteAttributeString(property.Name, value.Id.ToString());
                }
            }
        }

        private static void ReadReferences(object item, XmlElement element, Dictionary<Guid, MetaItem> byId)
        {
            foreach (PropertyInfo property in ReferenceProperties(item.GetType()))
            {
                MetaItem target = ReadReferenceList(element.GetAttribute(property.Name), byId).FirstOrDefault();
                if (target != null && property.PropertyType.IsInstanceOfType(target))
                {
                    property.SetValue(item, target, null);
                }
            }
        }

        private static IEnumerable<MetaItem> ReadReferenceList(string ids, Dictionary<Guid, MetaItem> byId)
        {
            MetaItem target;
            return ids.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(id => byId.TryGetValue(new Guid(id), out target) ? target : null).Where(t => t != null).ToList();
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
                // A type's empty namespace is not written: it reads back so.
                if (value == null || (item is MetaType && property.Name == "Namespace" && value.Equals(string.Empty)) || (!writeDefaults && property.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(property.PropertyType))))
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
