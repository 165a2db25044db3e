/*
 * Saves a model and its diagrams into two separate files and loads them back, building on the base
 * serialization helper. On save, the model and all diagrams are first serialized into memory
 * streams, and files are written only if no stage reports failure. On load, the model is read
 * through the LoadModel override, which also copies custom attributes from domain classes and
 * properties onto the OpenAccess metadata. Diagrams are then read from the diagram file inside
 * nested transactions, a default diagram is created when none is read, and every diagram is
 * finally bound to the model root. All stages share one SerializationResult, and each stage checks
 * its Failed flag to stop early or roll back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Intended for internal use only.
	/// </summary>
	public sealed class EntityDiagramsSerializationHelper : EntityDiagramsSerializationHelperBase
	{
		/// <summary>
		/// Name of the wrapper element that InternalSaveDiagrams writes around all diagram
		/// elements.
		/// </summary>
		internal const string DiagramRootElementName = "EntityDiagrams";
		/// <summary>
		/// On load, if the first content element does not have this name, the reader searches
		/// downward for the diagram serializer's tag, for example when the file starts with the
		/// EntityDiagrams wrapper.
		/// </summary>
		internal const string DiagramElementName = "entityDiagramsDiagram";

        /// <summary>
        /// Created on the first read of Instance and then shared by all later callers.
        /// </summary>
        private static EntityDiagramsSerializationHelper instance;

		/// <summary>
		/// Defaults private constructor
		/// </summary>
		private EntityDiagramsSerializationHelper() { }

		/// <summary>
		/// Returns singleton serialization helper instance.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static EntityDiagramsSerializationHelper Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Only the first access constructs the helper; later accesses return the same
				// object.
				if (instance is null)
				{
					instance = new EntityDiagramsSerializationHelper();
				}
				return instance;
			}
		}
		/// <summary>
		/// Overridden.
		/// <para>See <see cref="M:Telerik.Data.Dsl.EntityDiagramsSerializationHelperBase.CreateModelHelper(Microsoft.VisualStudio.Modeling.Partition)" />.</para>
		/// </summary>
		protected internal override DomainModel CreateModelHelper(Partition modelPartition)
		{
			// The flag is set before the base class creates the model, so every model created
			// through this helper is marked as new.
			IsFreshNewModel = true;
			var result = base.CreateModelHelper(modelPartition);
			return result;
		}

        /// <summary>
		/// Returns the default <see cref="T:Telerik.Data.Dsl.EntityDiagramsDiagram"/>.
		/// </summary>
		/// <param name="modelRoot"/>
		public static EntityDiagramsDiagram GetDiagram(ModelElement modelRoot)
		{
			// Returns null when no diagram is marked default; if several are, the first in
			// presentation order wins.
			IEnumerable<EntityDiagramsDiagram> diagrams = GetDiagrams(modelRoot);
			return diagrams.FirstOrDefault(d => d.IsDefault);
		}

		/// <summary>
		/// Returns all <see cref="T:Telerik.Data.Dsl.EntityDiagramsDiagram"/> instances.
		///</summary>
		///<param name="modelRoot"/>
		public static IEnumerable<EntityDiagramsDiagram> GetDiagrams(ModelElement modelRoot)
		{
			// Diagrams are found among the presentation elements attached to the model root; other
			// presentation types are filtered out.
			return PresentationViewsSubject.GetPresentation(modelRoot).OfType<EntityDiagramsDiagram>();
		}
		/// <summary>
		/// Saves model and diagram files.
		/// </summary>
		/// <param name="serializationResult"></param>
		/// <param name="modelRoot"></param>
		/// <param name="modelFileName"></param>
		/// <param name="diagrams"></param>
		/// <param name="diagramFileName"></param>
		/// <param name="encoding"></param>
		/// <param name="writeOptionalPropertiesWithDefaultValue"></param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public void SaveModelAndDiagrams(SerializationResult serializationResult, DomainModel modelRoot, string modelFileName, ICollection<EntityDiagramsDiagram> diagrams, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult is null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			// An empty file name is rejected the same way as a null one.
			if (string.IsNullOrEmpty(modelFileName))
			{
				throw new System.ArgumentNullException("modelFileName");
			}
			if (diagrams is null)
			{
				throw new System.ArgumentNullException("diagrams");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new System.ArgumentNullException("diagramFileName");
			}
			// A result that has already failed on entry means nothing is serialized and no file is
			// touched.
			if (serializationResult.Failed)
			{
				return;
			}
			// The model is serialized into memory first, so a later failure while serializing
			// diagrams leaves both files on disk unchanged.
			using (System.IO.MemoryStream modelContents = InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (serializationResult.Failed)
				{
					return;
				}
				using (System.IO.MemoryStream diagramContents = InternalSaveDiagrams(serializationResult, diagrams, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
				{
					// Both serializations must succeed before either file is opened for writing.
					if (serializationResult.Failed)
					{
						return;
					}
					// A null stream means there is nothing to write for that file. FileMode.Create
					// truncates any existing file.
					if (modelContents != null)
					{
						using (System.IO.FileStream stream = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
						using (System.IO.BinaryWriter writer = new BinaryWriter(stream, encoding))
						{
							// Writing a byte array sends the raw serialized bytes with no length
							// prefix; the writer's encoding only affects string writes.
							writer.Write(modelContents.ToArray());
						}
					}
					if (diagramContents != null)
					{
						using (System.IO.FileStream stream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
						using (System.IO.BinaryWriter writer = new BinaryWriter(stream, encoding))
						{
							writer.Write(diagramContents.ToArray());
						}
					}
				}
			}
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal System.IO.MemoryStream InternalSaveDiagrams(SerializationResult serializationResult, ICollection<EntityDiagramsDiagram> diagrams, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			// At least one diagram is required because the first one supplies the store and
			// partition used to set up the shared context.
			if (diagrams.Count < 1)
			{
				throw new System.ArgumentOutOfRangeException("There should be at least one diagram present.");
			}
			EntityDiagramsDiagram firstDiag = diagrams.First();
			// The serializer directory and serialization context come from the first diagram and
			// are reused for every diagram written below.
			DomainXmlSerializerDirectory directory = this.GetDirectory(firstDiag.Store);

			MemoryStream diagramsStream = new MemoryStream();
			SerializationContext serializationContext = new SerializationContext(directory, diagramFileName, serializationResult);

			InitializeSerializationContext(firstDiag.Partition, serializationContext, false);
			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;

			var settings = Instance.CreateXmlWriterSettings(serializationContext, true, encoding);

			// Disposing the writer flushes it before the stream is returned. ToArray later copies
			// the whole buffer regardless of the stream position.
			using (XmlWriter writer = XmlTextWriter.Create(diagramsStream, settings))
			{
				// Output shape: one EntityDiagrams element that holds each diagram's root element,
				// in collection order.
				writer.WriteStartElement(DiagramRootElementName);
				foreach (EntityDiagramsDiagram diag in diagrams)
				{
					WriteRootElement(serializationContext, diag, writer);
				}
				writer.WriteEndElement();
			}
			// The caller owns the returned stream and disposes it; SaveModelAndDiagrams does this
			// with using blocks.
			return diagramsStream;
		}
		/// <summary>
		/// Overridden.
		/// <para>See <see cref="M:Telerik.Data.Dsl.EntityDiagramsSerializationHelperBase.LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult,Microsoft.VisualStudio.Modeling.Partition,System.String,Microsoft.VisualStudio.Modeling.Partition,System.String,Microsoft.VisualStudio.Modeling.ISchemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController,Microsoft.VisualStudio.Modeling.ISerializerLocator)" />.</para>
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		public override DomainModel LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (serializationResult is null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelPartition is null)
			{
				throw new ArgumentNullException("modelPartition");
			}
			if (diagramPartition is null)
			{
				throw new ArgumentNullException("diagramPartition");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// The caller must already hold an open transaction on the diagram store.
			if (!diagramPartition.Store.TransactionActive)
			{
				throw new InvalidOperationException(global::Telerik.Data.Dsl.EntityDiagramsDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			
			// This calls the LoadModel override below, so custom attributes are synchronized
			// before any diagram is read.
			DomainModel modelRoot = LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController, serializerLocator);

			// If loading the model fails return immediately.
			if (serializationResult.Failed)
			{
				return modelRoot;
			}
			// Collects every diagram that is read or created, for the binding loop at the end.
			List<EntityDiagramsDiagram> diagrams = new List<EntityDiagramsDiagram>();

			// Get diagram serialization information
			DomainXmlSerializerDirectory diagramSerializationDirectory = this.GetDirectory(diagramPartition.Store);
			// When no serializer is registered for the diagram class, no diagram is loaded or
			// created, and the model is returned as loaded.
			DomainClassXmlSerializer diagramSerializer = diagramSerializationDirectory.GetSerializer(global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.DomainClassId);
			if (diagramSerializer != null)
			{
				// A missing diagram file is not an error: a default diagram is created, and no
				// reading or validation happens.
				if (!File.Exists(diagramFileName))
				{
					EntityDiagramsDiagram diagram = CreateDiagramHelper(diagramPartition, modelRoot);
					diagrams.Add(diagram);
				}
				else
				{
					using (FileStream diagramStream = File.OpenRead(diagramFileName))
					{
						// The context is named after the opened file and initialized for loading,
						// as the true argument indicates.
						SerializationContext serializationContext = new SerializationContext(diagramSerializationDirectory, diagramStream.Name, serializationResult);
						InitializeSerializationContext(diagramPartition, serializationContext, true);

						// The transaction context carries the serialization context, so code
						// running inside both transactions below can reach it under
						// TransactionContextKey.
						TransactionContext context = new TransactionContext();
						context.Add(SerializationContext.TransactionContextKey, serializationContext);

						// Begin load diagram transaction
						using (Transaction postLoadModelAndDiagramTxn = diagramPartition.Store.TransactionManager.BeginTransaction("PostLoad Model and Diagram", true, context))
						{
							// The inner transaction holds the elements created while reading
							// diagrams, and the outer one wraps post-load work. Rolling back the
							// inner one discards partly read diagrams; rolling back the outer one
							// discards the whole load.
							using (Transaction txn = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true, context))
							{
								// Begin nested loop to handle the case where there is more than one diagram per file
								if (diagramStream.Length > 5) // serialized default is 5 characters (if you change the default, change this constant)
								{
									XmlReaderSettings readerSettings = Instance.CreateXmlReaderSettings(serializationContext, false);
									try
									{
										using (XmlReader reader = XmlReader.Create(diagramStream, readerSettings))
										{
											// MoveToContent skips the XML declaration and
											// whitespace to reach the first element.
											reader.MoveToContent();
											if (!DiagramElementName.Equals(reader.LocalName))
											{
												reader.ReadToDescendant(diagramSerializer.XmlTagName);
											}
											// TryCreateInstance returns null when the reader is
											// not on a diagram element, so a file with no diagram
											// element yields no diagrams. The first diagram goes
											// into the caller's diagramPartition.
											EntityDiagramsDiagram diagram = diagramSerializer.TryCreateInstance(serializationContext, reader, diagramPartition) as EntityDiagramsDiagram;
											while (diagram != null)
											{
												// Reading the diagram advances the reader, so the
												// next TryCreateInstance looks at the following
												// sibling element.
												ReadRootDiagramElement(serializationContext, diagram, reader, schemaResolver);
												diagrams.Add(diagram);

												// Create partition for next Diagram
												Partition newPartition = new Partition(diagramPartition.Store);
												diagram = diagramSerializer.TryCreateInstance(serializationContext, reader, newPartition) as EntityDiagramsDiagram;
												if (diagram == null)
												{
													// The partition created in advance for a diagram
													// that turned out not to exist is removed, so no
													// empty partition is left behind.
													diagramPartition.Store.Partitions.Remove(newPartition.Id);
												}
											}
										}
									}
									catch (XmlException reference)
									{
										// Malformed XML is recorded as an error message in the
										// result instead of being thrown; the check below then
										// treats the load as failed.
										SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, reference);
									}
									// First diagram failed to load, all diagrams must fail.
									if (serializationResult.Failed)
									{
										// Clearing the list drops the diagram objects, and the
										// rollback undoes the elements they created, so a partial
										// set is never kept.
										diagrams.Clear();
										txn.Rollback();
									}
								}
								// End of nested transaction

								// Create a default diagram if there were no diagrams generated and there was
								// no prior failure.
								if (diagrams.Count == 0 && !serializationResult.Failed)
								{
									EntityDiagramsDiagram diagram = CreateDiagramHelper(diagramPartition, modelRoot);
									diagrams.Add(diagram);
								}

								// Commit the load diagram transaction
								if (txn.IsActive)
								{
									txn.Commit();
								}
							}

							// If the load failed null the rootElement so that it will be recreated.
							if (serializationResult.Failed)
							{
								modelRoot = null;
								postLoadModelAndDiagramTxn.Rollback();
							}
							// Commit the post deserialization transaction to finish loading the model.
							if (postLoadModelAndDiagramTxn.IsActive)
							{
								postLoadModelAndDiagramTxn.Commit();
							}
						}
						// Only validate the diagrams if we have not failed. Otherwise we could fail during validation
						if (!serializationResult.Failed && validationController != null)
						{
							using (new SerializationValidationObserver(serializationResult, validationController))
							{
								validationController.Validate(diagramPartition, ValidationCategories.Load);
							}
						}
					}
				}
				// This runs for created diagrams as well as loaded ones, including the case of a
				// missing file.
				foreach (EntityDiagramsDiagram diagram in diagrams)
				{
					// If post root element initialization fails or loading fails. NULL the member variable 
					// to create a new instance.
					if (!serializationResult.Failed)
					{
						((PresentationElement)diagram).ModelElement = modelRoot;
						// On success each diagram is bound to the model root before
						// post-deserialization and the orphaned-shape check. On failure it
						// receives PostDeserialization(false) and stays unbound.
						diagram.PostDeserialization(true);
						CheckForOrphanedShapes(diagram, serializationResult);
					}
					else
					{
						diagram.PostDeserialization(false);
					}
				}
			}
			// Null when diagram loading failed after the model loaded; when the model itself
			// failed, the method has already returned earlier.
			return modelRoot;
		}
		/// <summary>
		/// Reads one diagram's content with the serializer for the element's actual domain class.
		/// The version check runs first, and if it marks the result failed, the element is left
		/// unread.
		/// </summary>
		private void ReadRootDiagramElement(SerializationContext serializationContext, ModelElement rootElement, XmlReader validatingReader, ISchemaResolver schemaResolver)
		{
			if (serializationContext is null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (rootElement is null)
			{
				throw new ArgumentNullException("rootElement");
			}
			if (validatingReader is null)
			{
				throw new ArgumentNullException("validatingReader");
			}

			DomainXmlSerializerDirectory directory = this.GetDirectory(rootElement.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(rootElement.GetDomainClass().Id);

			CheckVersion(serializationContext, validatingReader);

			if (!serializationContext.Result.Failed)
			{
				serializer.Read(serializationContext, rootElement, validatingReader);
			}
		}
		/// <summary>
		/// Base loading runs first; SynchronizeDSLClassessAndMetadata tolerates a null model, so a
		/// failed load passes through.
		/// </summary>
		public override DomainModel LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController,ISerializerLocator serializerLocator)
		{
			DomainModel domainModel = base.LoadModel(serializationResult, partition, fileName, schemaResolver, validationController, serializerLocator);

			SynchronizeDSLClassessAndMetadata(domainModel);

			return domainModel;
		}

		/// <summary>
		/// For each domain class that the bridge maps to a persistent type, copies the class's
		/// custom attributes onto that type, then the attributes of its ordinary, navigational and
		/// implemented properties onto their meta members. For example, a class carrying one
		/// attribute with two parameters adds one MetaCustomAttribute with two parameters to its
		/// persistent type.
		/// </summary>
		internal void SynchronizeDSLClassessAndMetadata(DomainModel domainModel)
		{
			if (domainModel is null) return;
			var persistentTypesRepository = domainModel.OpenAccessMetadata;

			var types = domainModel.Types;
			foreach (var type in types)
			{
				var domainClass = type as DomainClass;
				// Types that are not domain classes, and classes with no persistent type, are
				// skipped.
				if (domainClass != null)
				{
					var persistentType = domainModel.Bridge.GetPersistentTypeForClass(domainClass);
					if (persistentType != null)
					{
						SynchronizePersistentTypesAttributes(domainClass, persistentType);

						SynchronizeDomainProperties(domainModel, domainClass);
						SynchronizeNavigationalProperties(domainModel, domainClass);
						SynchronizeImplementedProperties(domainModel, domainClass);

					}
				}
			}
		}

		/// <summary>
		/// Only properties that carry at least one custom attribute are looked up; a property with
		/// no meta member is skipped.
		/// </summary>
		private void SynchronizeDomainProperties(DomainModel domainModel, DomainClass domainClass)
		{
			foreach (var property in domainClass.Properties)
			{
				if (property.DomainCustomAttributes != null && property.DomainCustomAttributes.Count > 0)
				{
					var metaMember = domainModel.Bridge.GetMetaMemberForProperty(property);
					if (metaMember != null)
					{
						SynchronizePersistentMembersAttributes(property, metaMember);
					}
				}
			}
		}

		/// <summary>
		/// Same rule as for ordinary properties, using the bridge's navigational-property lookup.
		/// </summary>
		private void SynchronizeNavigationalProperties(DomainModel domainModel, DomainClass domainClass)
		{
			foreach (var navigationalProperty in domainClass.NavigationalProperties)
			{
				if (navigationalProperty.DomainCustomAttributes != null && navigationalProperty.DomainCustomAttributes.Count > 0)
				{
					var metaMember = domainModel.Bridge.GetMetaMemberForNavigationalProperty(navigationalProperty);
					if (metaMember != null)
					{
						SynchronizePersistentMembersAttributes(navigationalProperty, metaMember);
					}
				}
			}
		}

		/// <summary>
		/// Same rule again, using the bridge's implemented-property lookup.
		/// </summary>
		private void SynchronizeImplementedProperties(DomainModel domainModel, DomainClass domainClass)
		{
			foreach (var implementedProperty in domainClass.ImplementedProperties)
			{
				if (implementedProperty.DomainCustomAttributes != null && implementedProperty.DomainCustomAttributes.Count > 0)
				{
					var metaMember = domainModel.Bridge.GetMetaMemberForImplementedProperty(implementedProperty);
					if (metaMember != null)
					{
						SynchronizePersistentMembersAttributes(implementedProperty, metaMember);
					}
				}
			}
		}

		/// <summary>
		/// Converted attributes are appended to the member's list; attributes already on the member
		/// are left in place.
		/// </summary>
		private void SynchronizePersistentMembersAttributes(PropertyBase domainProperty, Telerik.OpenAccess.Metadata.MetaMember persistentMember)
		{
			var metaCustomAttributes = ConvertFromDomainAttributesToMetaAttributes(domainProperty.DomainCustomAttributes);

			foreach (var metaCustomAttribute in metaCustomAttributes)
			{
				((ICustomAttributable)persistentMember).CustomAttributes.Add(metaCustomAttribute);
			}
		}

		/// <summary>
		/// No count check is made here; an empty attribute collection simply adds nothing to the
		/// persistent type.
		/// </summary>
		private void SynchronizePersistentTypesAttributes(DomainClass domainClass, MetaPersistentType persistentType)
		{
			var metaCustomAttributes = ConvertFromDomainAttributesToMetaAttributes(domainClass.DomainCustomAttributes);

			foreach (var metaCustomAttribute in metaCustomAttributes)
			{
				((ICustomAttributable)persistentType).CustomAttributes.Add(metaCustomAttribute);
			}
		}

		/// <summary>
		/// A lazy iterator that builds new metadata objects each time it is enumerated; callers
		/// enumerate it once. Name and Namespace are copied, and each parameter's Name, Value and
		/// IsConstructor flag map across in source order.
		/// </summary>
		private IEnumerable<MetaCustomAttribute> ConvertFromDomainAttributesToMetaAttributes(IEnumerable<DomainCustomAttribute> domainCustomAttributes)
		{
			foreach (var domainCustomAttribute in domainCustomAttributes)
			{
				var metaCustomAttribute = new MetaCustomAttribute();
				metaCustomAttribute.Name = domainCustomAttribute.Name;
				metaCustomAttribute.Namespace = domainCustomAttribute.Namespace;

				foreach (var domainParam in domainCustomAttribute.DomainCustomAttributeParameters)
				{
					var metaParam = new MetaCustomAttributeParameter();
					metaParam.Name = domainParam.Name;
					metaParam.Value = domainParam.Value;
					metaParam.IsConstructorParameter = domainParam.IsConstructor;

					metaCustomAttribute.Parameters.Add(metaParam);
				}

				yield return metaCustomAttribute;
			}
		}
	}
}
