/*
 * Static helpers that turn problems found while reading or writing an EntityDiagrams model into
 * localized warning or error entries on the serialization result. Each method checks its arguments
 * and builds its text. Most do this by looking up a format string whose resource key matches the
 * method name and filling it with the current culture, then pass the text to
 * SerializationUtilities.AddMessage. Reader-based methods pass the reader cast to IXmlLineInfo,
 * which is null when the reader lacks that interface, so the entry carries a position only when
 * one is available. The moniker methods take a SerializationResult and report the location stored
 * on the moniker instead.
 */
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Resources;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Messages for EntityDiagramsSerializationBehaviorSerializationMessages.
	/// </summary>
	public static class EntityDiagramsSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// Returns the <see cref="ResourceManager"/> for Serialization_Messages.resx.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static ResourceManager ResourceManager
		{
			// Lets the debugger step over this one-line getter when it is evaluated inside a
			// message method.
			[DebuggerStepThrough]
			get
			{
				// Every message below resolves its format through this shared manager. If a key is
				// missing, GetString returns null, and String.Format then throws
				// ArgumentNullException instead of adding an entry.
				return EntityDiagramsDomainModel.SingletonResourceManager;
			}
		}

		/// <summary>Add a Warning "Ambiguous schema:  For the belowtargetNamespace both the '{0}' schema and the '{1}' schema are deployed on the system. '{2}' will be used."</summary>
		public static void AmbiguousSchema(SerializationContext serializationContext, System.Xml.XmlReader reader, string targetNamespace, string schemaPath)
		{
			#region Argument Validation/Assertion

			// A missing context or reader is a caller error and throws, so no partial message is
			// ever recorded.
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// An empty string is rejected the same way as null, with ArgumentNullException rather
			// than ArgumentException.
			if (String.IsNullOrEmpty(targetNamespace))
			{
				throw new ArgumentNullException("targetNamespace");
			}

			if (String.IsNullOrEmpty(schemaPath))
			{
				throw new ArgumentNullException("schemaPath");
			}

			#endregion

			// The namespace fills {0} and the schema path fills {1}. The entry is recorded as a
			// warning, so loading can carry on.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousSchema"), targetNamespace, schemaPath),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Expecting full form relationship '{0}'."</summary>
		[SuppressMessage(
			@"Microsoft.Design",
			@"CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = @"This is the type of the relationship, making it MemberInfo only adds confusion.")]
		public static void ExpectingFullFormRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, Type relationshipType)
		{
			#region Argument Validation/Assertion

			// Same guard pattern as the other methods: context, reader and type must all be
			// present before any formatting happens.
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (relationshipType == null)
			{
				throw new ArgumentNullException("relationshipType");
			}

			#endregion

			// reader.Name is the name of the node the reader is currently on, so it fills {0}.
			// Type.Name is the short type name without its namespace and fills {1}.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingFullFormRelationship"), reader.Name, relationshipType.Name),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Expecting short form relationship '{0}'."</summary>
		[SuppressMessage(
			@"Microsoft.Design",
			@"CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = @"This is the type of the relationship, making it MemberInfo only adds confusion.")]
		public static void ExpectingShortFormRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, Type relationshipType)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (relationshipType == null)
			{
				throw new ArgumentNullException("relationshipType");
			}

			#endregion

			// Only the relationship's short type name goes into the text. The reader supplies the
			// position and nothing else.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingShortFormRelationship"), relationshipType.Name),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Ignoring value '{0}' for property '{1}' of type '{2}'."</summary>
		[SuppressMessage(
			@"Microsoft.Design",
			@"CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = @"This is the type of the property, making it MemberInfo only adds confusion.")]
		public static void IgnoredPropertyValue(SerializationContext serializationContext, System.Xml.XmlReader reader, string propertyName, Type propertyType, string value)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// The property name must be non-empty, but the value itself may be null.
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}

			#endregion

			// A null value is shown as the literal marker <null>, so the message still reads
			// sensibly instead of showing an empty pair of quotes.
			if (value == null)
			{
				value = @"<null>";
			}

			// Arguments follow the placeholder order value, property name, then type name. For
			// example, value "abc", property "Size" and type Int32 give those three in turn.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("IgnoredPropertyValue"), value, propertyName, propertyType.Name),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Element '{0}' does not have an ID. Unable to repair link, will serialize '{0}' with new ID."</summary>
		public static void MissingId(SerializationContext serializationContext, System.Xml.XmlReader reader, Guid newId)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			#endregion

			// The "D" format writes the Guid as 32 hex digits in hyphen-separated groups of
			// 8-4-4-4-12. It is the only argument, so every {0} in the resource text receives it.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingId"), newId.ToString("D", CultureInfo.CurrentCulture)),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Moniker '{0}' resolved to a duplicate link."</summary>
		public static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			#region Argument Validation/Assertion

			// This overload works from a SerializationResult and the moniker alone, with no
			// context or reader.
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}

			if (moniker == null)
			{
				throw new ArgumentNullException("moniker");
			}

			#endregion

			// The file location, line and column all come from the moniker, because no reader is
			// available to supply a position.
			SerializationUtilities.AddMessage(
				serializationResult,
				moniker.Location,
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MonikerResolvedToDuplicateLink"), moniker.MonikerName),
				moniker.Line,
				moniker.Column
			);
		}

		/// <summary>Add a Warning "No schema available for the namespace '{0}'.  Unable to validate the document."</summary>
		public static void NoSchema(SerializationContext serializationContext, System.Xml.XmlReader reader, string targetNamespace)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The namespace is needed for the text; an empty namespace throws just as a null one
			// does.
			if (String.IsNullOrEmpty(targetNamespace))
			{
				throw new ArgumentNullException("targetNamespace");
			}

			#endregion

			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("NoSchema"), targetNamespace),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Schema validation error '{0}'."</summary>
		public static void SchemaValidationError(SerializationContext serializationContext, System.Xml.XmlReader reader, string message)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The message is mandatory because it is recorded as-is.
			if (String.IsNullOrEmpty(message))
			{
				throw new ArgumentNullException("message");
			}

			#endregion

			// The message goes in verbatim, with no resource lookup or String.Format, so braces in
			// a schema validator's text are not treated as placeholders.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				message,
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add a Warning "Unexpected Xml element '{0}'."</summary>
		public static void UnexpectedXmlElement(SerializationContext serializationContext, System.Xml.XmlReader reader)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			#endregion

			// The element name is read from the reader's current node, so the reader must still be
			// on the unexpected element when this is called.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Warning, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnexpectedXmlElement"), reader.Name),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add an Error "Ambiguous moniker '{0}'.  Could resolve to '{1}' or '{2}'."</summary>
		public static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			// Unlike the string arguments elsewhere, the moniker is only checked for null, so an
			// empty moniker is accepted and formatted.
			if (moniker == null)
			{
				throw new ArgumentNullException("moniker");
			}

			if (element1 == null)
			{
				throw new ArgumentNullException("element1");
			}

			if (element2 == null)
			{
				throw new ArgumentNullException("element2");
			}

			#endregion

			// This is an error rather than a warning. Both candidates are rendered with
			// GetElementName, and the null line info means the entry has no position.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousMoniker"), moniker, SerializationUtilities.GetElementName(element1), SerializationUtilities.GetElementName(element2)),
				null
			);
		}

		/// <summary>Add an Error "Cannot produce a Moniker for '{0}'."</summary>
		[SuppressMessage(
			@"Microsoft.Naming",
			@"CA1704:IdentifiersShouldBeSpelledCorrectly",
			Justification = @"Generated code.")]
		public static void CannotMonikerizeElement(SerializationContext serializationContext, string domainClassName)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			// The class name is the only content of the message, so it must be non-empty.
			if (String.IsNullOrEmpty(domainClassName))
			{
				throw new ArgumentNullException("domainClassName");
			}

			#endregion

			// With no reader, this writes straight to the context's Result with a null location
			// and line and column both 0, meaning no position is known.
			SerializationUtilities.AddMessage(
				serializationContext.Result,
				null,
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("CannotMonikerizeElement"), domainClassName),
				0,0
			);
		}

		/// <summary>Add an Error "Dangling reference to relationship type '{0}'."</summary>
		public static void DanglingRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, string relationshipType)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The relationship type arrives here as a string name, not a Type, so an empty name is
			// rejected like null.
			if (String.IsNullOrEmpty(relationshipType))
			{
				throw new ArgumentNullException("relationshipType");
			}

			#endregion

			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("DanglingRelationship"), relationshipType),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add an Error "Unable to assign value '{0}' to property '{1}' of type '{2}'."</summary>
		[SuppressMessage(
			@"Microsoft.Design",
			@"CA1011:ConsiderPassingBaseTypesAsParameters",
			Justification = @"This is the type of the property, making it MemberInfo only adds confusion.")]
		public static void InvalidPropertyValue(SerializationContext serializationContext, System.Xml.XmlReader reader, string propertyName, Type propertyType, string value)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}

			#endregion

			// Same null-to-marker substitution as IgnoredPropertyValue, but the entry below is
			// recorded as an error rather than a warning.
			if (value == null)
			{
				value = @"<null>";
			}

			// The argument order matches IgnoredPropertyValue, so both resource strings use the
			// same placeholder layout.
			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("InvalidPropertyValue"), value, propertyName, propertyType.Name),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add an Error "Missing reference attribute '{0}' on reference element."</summary>
		public static void MissingMoniker(SerializationContext serializationContext, System.Xml.XmlReader reader, string monikerAttributeName)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The attribute name fills {0}, so the message always says which reference attribute
			// was absent.
			if (String.IsNullOrEmpty(monikerAttributeName))
			{
				throw new ArgumentNullException("monikerAttributeName");
			}

			#endregion

			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingMoniker"), monikerAttributeName),
				reader as System.Xml.IXmlLineInfo
			);
		}

		/// <summary>Add an Error "Unable to resolve moniker '{0}'."</summary>
		public static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			#region Argument Validation/Assertion

			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}

			if (moniker == null)
			{
				throw new ArgumentNullException("moniker");
			}

			#endregion

			// This is the error counterpart of MonikerResolvedToDuplicateLink, with the location,
			// line and column again taken from the moniker.
			SerializationUtilities.AddMessage(
				serializationResult,
				moniker.Location,
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnresolvedMoniker"), moniker.MonikerName),
				moniker.Line,
				moniker.Column
			);
		}

		/// <summary>Add an Error "Version mismatch '{0}'. Expecting '{1}'."</summary>
		public static void VersionMismatch(SerializationContext serializationContext, System.Xml.XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			#region Argument Validation/Assertion

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both versions are required because both appear in the text.
			if (expectedVersion == null)
			{
				throw new ArgumentNullException("expectedVersion");
			}

			if (actualVersion == null)
			{
				throw new ArgumentNullException("actualVersion");
			}

			#endregion

			SerializationUtilities.AddMessage(
				serializationContext, 
				SerializationMessageKind.Error, 
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("VersionMismatch"), actualVersion.ToString(4), expectedVersion.ToString(4)),
				reader as System.Xml.IXmlLineInfo
			);
		}
	}
}
