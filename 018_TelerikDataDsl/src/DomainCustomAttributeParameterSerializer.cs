/*
 * Reads and writes DomainCustomAttributeParameter model elements as XML for the Visual Studio
 * Modeling serialization framework, and resolves references to them through monikers. When
 * loading, TryCreateInstance matches the current element's tag against this class's own tag or a
 * derived class's tag and builds the element with its GUID Id. Read then copies the name, value
 * and isConstructor attributes onto it and steps past the element. Writing is the reverse: Write
 * emits the tag, Id and the same attributes, while WriteMoniker emits a reference element whose Id
 * matches CalculateQualifiedName. Two tag lookup tables are built lazily on first use and
 * discarded by Reset.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
namespace Telerik.Data.Dsl
{
	public class DomainCustomAttributeParameterSerializer : DomainClassXmlSerializer
	{
		/// <summary>
		/// Maps XML tag names of non-abstract descendant domain classes to their class info. It
		/// stays null until TryCreateInstance meets a tag other than this class's own, and Reset
		/// sets it back to null.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendant domain classes to their class info, filled lazily
		/// by TryCreateMonikerInstance. Unlike derivedClasses, this table also includes abstract
		/// descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		public DomainCustomAttributeParameterSerializer()
		{
		}
		/// <summary>
		/// Clearing both tables makes the next lookup rebuild them from the serializer directory in
		/// use at that time, rather than reusing tables built earlier.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		public override string XmlTagName
		{
			[DebuggerStepThrough]			get
			{
				return "domainCustomAttributeParameter";
			}
		}
		public override string MonikerTagName
		{
			[DebuggerStepThrough]			get
			{
				return "domainCustomAttributeParameterMoniker";
			}
		}
		/// <summary>
		/// CreateMonikerInstance reads this attribute name and WriteMoniker writes it, so renaming
		/// it changes both the reading and the writing side of references.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]			get
			{
				return "Id";
			}
		}
		/// <summary>
		/// Expects the reader on this element's start tag. Attributes are read first, then
		/// extensions and child elements, and the final Skip leaves the reader past this element
		/// whether reading succeeded or failed.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element such as a self-closing tag with only attributes has no children, so
			// only the final Skip runs.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				// Any element still under the reader after ReadElements is one it did not consume.
				// It is reported as unexpected and skipped, so every pass advances the reader and
				// the loop ends at the parent's end tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The cast assumes the element is a DomainCustomAttributeParameter or a subclass, as
			// TryCreateInstance produces.
			DomainCustomAttributeParameter domainCustomAttributeParameter = element as DomainCustomAttributeParameter;
			if (!serializationContext.Result.Failed)
			{
				string attribNameString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (attribNameString != null)
				{
					string valueOfName = null;
					if (SerializationUtilities.TryGetValue(serializationContext, attribNameString, out valueOfName))
					{
						domainCustomAttributeParameter.Name = valueOfName;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attribNameString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attribValueString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "value");
				if (attribValueString != null)
				{
					string valueOfValue = null;
					if (SerializationUtilities.TryGetValue(serializationContext, attribValueString, out valueOfValue))
					{
						domainCustomAttributeParameter.Value = valueOfValue;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "value", typeof(string), attribValueString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attribIsConstructorString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isConstructor");
				if (attribIsConstructorString != null)
				{
					bool valueOfIsConstructor = false;
					if (SerializationUtilities.TryGetValue(serializationContext, attribIsConstructorString, out valueOfIsConstructor))
					{
						domainCustomAttributeParameter.IsConstructor = valueOfIsConstructor;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isConstructor", typeof(bool), attribIsConstructorString);
					}
				}
			}
		}
		/// <summary>
		/// Adds no child elements of its own; every child is left to the base class.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		/// <summary>
		/// Returns null when the context has already failed, the reader is at EOF or not on an
		/// element, or the tag matches neither this class's tag nor a derived class's tag. Tag
		/// names are compared with current-culture rules. If the tag is a derived class's tag,
		/// creation goes through that class's serializer.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first unmatched tag and reused for later calls
					// until Reset.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClassInfo = null;
					if (derivedClasses.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// The cast relies on every serializer registered for a descendant class
						// deriving from this serializer.
						DomainCustomAttributeParameterSerializer domainCustomAttributeParameterSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DomainCustomAttributeParameterSerializer;
						result = domainCustomAttributeParameterSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Does not move the reader. A missing or empty Id still yields an element: a fresh GUID is
		/// generated and reported through MissingId. A malformed Id is reported as invalid and null
		/// is returned. The element is created with the chosen GUID as its identity.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid guid;
				if (string.IsNullOrEmpty(idString))
				{
					guid = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					guid = new Guid(idString);
				}
				return new DomainCustomAttributeParameter(partition, new PropertyAssignment[]
				{
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)
				});
			}
			catch (ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			return null;
		}
		/// <summary>
		/// Abstract descendants are left out because no instance of them can be created.
		/// Descendants without a serializer or with an empty tag are also skipped. Dictionary.Add
		/// throws if two descendants share a tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttributeParameter.DomainClassId);
			IList<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type implementationClass = descendant.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Follows the same steps as TryCreateInstance but for reference elements, matching against
		/// MonikerTagName and the derivedClassMonikers table.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The moniker table is built lazily in the same way, on the first unmatched
					// moniker tag.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						DomainCustomAttributeParameterSerializer domainCustomAttributeParameterSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DomainCustomAttributeParameterSerializer;
						result = domainCustomAttributeParameterSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Reads the Id attribute of the reference element. An empty or missing Id is reported and
		/// null returned, and a value that is not a GUID is reported as invalid and null returned.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerAttributeValue))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing and then formatting with "D" normalizes the text. For example, a braced
				// or uppercase GUID becomes lowercase hyphenated digits without braces, matching
				// the text CalculateQualifiedName produces for the target element.
				Guid guid = new Guid(monikerAttributeValue);
				monikerAttributeValue = guid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerAttributeValue, relDomainClassId, DomainCustomAttributeParameter.DomainClassId, partition.Store), partition.Store);
				// Records the file location and, when the reader exposes line information, the
				// line and column of the reference on the moniker.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
		}
		/// <summary>
		/// Unlike the instance table, abstract descendants are kept here. Descendants with no
		/// serializer or an empty moniker tag are skipped, and a duplicate moniker tag name makes
		/// Add throw.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttributeParameter.DomainClassId);
			IList<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes a single self-closing reference element whose Id attribute is the target
		/// element's qualified name, its GUID in "D" format. sourceRolePlayer and relSerializer
		/// must be non-null even though the output depends only on the element.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}
			string fullMonikerValue = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, fullMonikerValue);
			writer.WriteEndElement();
		}
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			// When a schema target namespace is given, the tag is written in that namespace and
			// the domain model namespace declarations are added to it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Uses the same "D" format as CalculateQualifiedName, so a moniker written elsewhere
			// carries exactly this Id text.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			DomainCustomAttributeParameter domainCustomAttributeParameter = element as DomainCustomAttributeParameter;
			if (!serializationContext.Result.Failed)
			{
				string name = domainCustomAttributeParameter.Name;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(name))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", name);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = domainCustomAttributeParameter.Value;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "value", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool isConstructor = domainCustomAttributeParameter.IsConstructor;
				string @string = SerializationUtilities.GetString(serializationContext, isConstructor);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isConstructor", @string);
				}
			}
		}
		/// <summary>
		/// Writes no child elements of its own; the base class handles any.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		/// <summary>
		/// The qualified name is just the element's GUID Id in "D" format, with no enclosing path.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			DomainCustomAttributeParameter domainCustomAttributeParameter = element as DomainCustomAttributeParameter;
			return domainCustomAttributeParameter.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Returns an empty qualifier, so monikers for these elements carry no qualifier beyond the
		/// Id.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			return string.Empty;
		}
	}
}
