/*
 * Loads class shape colors from XML by running the base attribute reader first and then reading
 * the fillColor and outlineColor attributes again. When either attribute holds one of a few
 * recognized older color strings, that string is replaced with a single current color string and
 * parsed. The result overwrites whatever the base reader assigned. Any other value keeps the base
 * result, and each block runs only while the serialization result has not failed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	public class ClassShapeSerializer : ClassShapeSerializerBase
	{
		/// <summary>
		/// Restore class shape properties stored as XML attributes, replacing legacy colors with the current default.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="reader">XML Reader used for deserialization</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base writer also omits this string for both fill and outline unless optional
			// defaults are requested, so migrated shapes save without those attributes.
			String targetFillColor = "44, 177, 68";

			// This call must come first because the blocks below overwrite only what it assigned.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			ClassShape classShape = element as ClassShape;

			if (serializationContext.Result.Failed == false)
			{
				string attrValueFillColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(
						serializationContext, element, reader, "fillColor");
				if (attrValueFillColor != null)
				{
					// The match is exact and ordinal, so the same color written with different
					// spacing is not migrated.
					if (attrValueFillColor == @"225, 249, 128, 67" || attrValueFillColor == @"253, 184, 119")
					{
						attrValueFillColor = targetFillColor;
						Color newValue;
						if (SerializationUtilities.TryGetValue(serializationContext, attrValueFillColor, out newValue))
						{
							classShape.FillColor = newValue;
						}
						else
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
								serializationContext, reader, "fillColor", typeof(Color), attrValueFillColor);
						}
					}
				}
			}

			if (serializationContext.Result.Failed == false)
			{
				string attrValueOutlineColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "outlineColor");
				if (attrValueOutlineColor != null)
				{
					if (attrValueOutlineColor == @"213, 71, 0")
					{						
						// The outline takes the fill replacement string, which is also the outline
						// default the writer skips.
						attrValueOutlineColor = targetFillColor;

						Color newValue;
						if (SerializationUtilities.TryGetValue(serializationContext, attrValueOutlineColor, out newValue))
						{
							classShape.OutlineColor = newValue;
						}
						else
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
								serializationContext, reader, "outlineColor", typeof(Color), attrValueOutlineColor);
						}
					}
				}
			}
		} 
	}
}
