/*
 * Reads and writes the XML attributes of named and domain elements in a model file.
 * DomainElementSerializer derives from NamedElementSerializer, and each override calls its base
 * first, so attributes come in the order name, then description, namespace and type. All attribute
 * access goes through EntityDiagramsSerializationHelper.Instance. Every step is skipped once the
 * serialization context reports a failure. Empty values are not written, and a missing attribute
 * leaves the property as the element already holds it.
 */
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainClassXmlSerializer for Telerik.Data.Dsl.NamedElement: the name attribute shared by all named elements.
	/// </summary>
	public abstract class NamedElementSerializer : global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
	{
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// The base call runs first, so attributes of parent classes are handled and any
			// failure they report is seen by the check below.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::Telerik.Data.Dsl.NamedElement instance = element as global::Telerik.Data.Dsl.NamedElement;
			// Once the context has failed, no further attributes are read, so one error doesn't
			// lead to more on a half-read element.
			if (!serializationContext.Result.Failed)
			{
				string xmlValue = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				// A null result means the attribute was absent, and Name keeps its current value
				// rather than being cleared.
				if (xmlValue != null)
				{
					instance.Name = xmlValue;
				}
			}
		}

		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::Telerik.Data.Dsl.NamedElement instance = element as global::Telerik.Data.Dsl.NamedElement;
			// A null or empty Name is not written, so reading that file back leaves Name as the
			// element already holds it.
			if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(instance.Name))
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", instance.Name);
			}
		}
	}

	/// <summary>
	/// DomainClassXmlSerializer for Telerik.Data.Dsl.DomainElement: description, namespace and type.
	/// </summary>
	public abstract class DomainElementSerializer : NamedElementSerializer
	{
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::Telerik.Data.Dsl.DomainElement instance = element as global::Telerik.Data.Dsl.DomainElement;
			// Returning early after a failure skips all three attributes, just as the name step is
			// skipped above.
			if (serializationContext.Result.Failed)
			{
				return;
			}
			string xmlValue = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
			if (xmlValue != null)
			{
				instance.Description = xmlValue;
			}
			xmlValue = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "namespace");
			if (xmlValue != null)
			{
				instance.Namespace = xmlValue;
			}
			xmlValue = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
			if (xmlValue != null)
			{
				instance.Type = xmlValue;
			}
		}

		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::Telerik.Data.Dsl.DomainElement instance = element as global::Telerik.Data.Dsl.DomainElement;
			if (serializationContext.Result.Failed)
			{
				return;
			}
			if (!string.IsNullOrEmpty(instance.Description))
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", instance.Description);
			}
			if (!string.IsNullOrEmpty(instance.Namespace))
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "namespace", instance.Namespace);
			}
			// A Type of exactly "String" is not written; for example, a Type of "Int32" is saved
			// as type="Int32", but "String" yields no attribute, and reading it back relies on
			// Type already holding "String" on the new element.
			if (instance.Type != "String")
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", instance.Type);
			}
		}
	}
}
