/*
 * Loads and saves an entity diagram model and its diagram as XML files through the Visual Studio
 * modeling serializer directory. Each load opens a serialization context and nested store
 * transactions, reads the root element, falls back to a fresh empty model or diagram when nothing
 * usable was read, rolls back when the SerializationResult reports failure, and then runs
 * load-time validation. When IsFreshNewModel is set, a successful model load also imports
 * OpenAccess metadata and model settings from the same file and lays out the diagram. Each save
 * first serializes into a MemoryStream and creates or overwrites a target file only if the result
 * has not failed. Virtual hooks let a derived helper change the directory, the reader and writer
 * settings, and the attribute and element I/O.
 */
namespace Telerik.Data.Dsl
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using System.Xml.Schema;
	using System.Security.Permissions;
	using System.Xml.XPath;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;
	using Telerik.OpenAccess.Metadata;

	#endregion

	/// <summary>
	/// Partial class that contains the helper methods for serializing and deserializing the entity diagram model.
	/// </summary>
	public abstract class EntityDiagramsSerializationHelperBase
	{
		/// <summary>
		/// When true, the next successful LoadModel imports OpenAccess metadata and settings from
		/// the model file and then resets this flag to false, so the import happens at most once
		/// per setting.
		/// </summary>
		private bool isFreshNewModel;

		/// <summary></summary>
		public bool IsFreshNewModel
		{
			get
			{
				return this.isFreshNewModel;
			}
			set
			{
				this.isFreshNewModel = value;
			}
		}

		/// <summary></summary>
		public virtual DomainModel LoadModel(Microsoft.VisualStudio.Modeling.Store store, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}
			// A new SerializationResult is created here and never returned, so a caller of this
			// overload cannot inspect load messages; the model is loaded into the store's default
			// partition.
			return LoadModel(new Microsoft.VisualStudio.Modeling.SerializationResult(), store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary></summary>
		public virtual DomainModel LoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Store store, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}
			// Same as the overload above, but the caller's SerializationResult collects the
			// messages.
			return LoadModel(serializationResult, store.DefaultPartition, fileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary></summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code")]
		public virtual DomainModel LoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Partition partition, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// Preconditions: the result, the partition and a non-empty file name are required, and
			// a transaction must already be open on the store, because the load transactions below
			// are opened inside it.
			if (serializationResult == null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			if (string.IsNullOrEmpty(fileName))
			{
				throw new System.ArgumentNullException("fileName");
			}
			if (!partition.Store.TransactionActive)
			{
				throw new System.InvalidOperationException(EntityDiagramsDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}

			DomainModel modelRoot = null;
			// Every serializer lookup goes through GetDirectory, so an override changes which
			// serializers load and save use.
			DomainXmlSerializerDirectory directory = GetDirectory(partition.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(DomainModelBase.DomainClassId);
			// If no serializer is registered for the domain model class, the file is never opened
			// and the method returns null.
			if (serializer != null)
			{
				using (FileStream stream = File.OpenRead(fileName))
				{
					// This outer transaction wraps both the XML read and the post-load import, so
					// rolling it back on failure also discards elements created by the already
					// committed inner transaction.
					using (Transaction loadTransaction = partition.Store.TransactionManager.BeginTransaction("PostLoad Model", true))
					{
						// The directory, the file name and the shared result travel in this
						// context, and the transaction context below exposes it to code that runs
						// inside the load transaction.
						SerializationContext serializationContext = new SerializationContext(directory, stream.Name, serializationResult);
						this.InitializeSerializationContext(partition, serializationContext, true);

						TransactionContext transactionContext = new TransactionContext();
						transactionContext.Add(SerializationContext.TransactionContextKey, serializationContext);
						using (Transaction topTransaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true, transactionContext))
						{
							// A file of five bytes or fewer is not parsed at all; for example, a
							// zero-length new file skips straight to the empty-model fallback.
							if (stream.Length > 5)
							{
								try
								{
									// Settings come from the EntityDiagramsSerializationHelper
									// singleton, so an override of CreateXmlReaderSettings on that
									// instance applies here.
									XmlReaderSettings settings = EntityDiagramsSerializationHelper.Instance.CreateXmlReaderSettings(serializationContext, false);
									using (XmlReader reader = XmlReader.Create(stream, settings))
									{
										// The first Read positions the reader on the first node,
										// which is the XML declaration when one exists;
										// TryGetEncoding depends on this position.
										reader.Read();
										Encoding encoding;
										if (this.TryGetEncoding(reader, out encoding))
										{
											serializationResult.Encoding = encoding;
										}
										// Must run before MoveToContent, while the reader is still
										// before the root element.
										SerializationUtilities.ResolveDomainModels(reader, serializerLocator, partition.Store);

										reader.MoveToContent();
										// The cast yields null when the root element does not
										// produce a DomainModel, which leads to the empty-model
										// fallback below instead of an exception.
										modelRoot = serializer.TryCreateInstance(serializationContext, reader, partition) as DomainModel;
										if (modelRoot != null && !serializationResult.Failed)
										{
											this.ReadRootElement(serializationContext, modelRoot, reader, schemaResolver);
										}
									}
								}
								catch (XmlException e)
								{
									// Malformed XML is turned into an error message on the result
									// instead of propagating, which marks the result as failed.
									SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e);
								}
							}

							// An empty model is created only when nothing usable was read and no
							// error was reported; for example, a three-byte file yields a new
							// empty model, while a malformed file yields null.
							if (modelRoot == null && !serializationResult.Failed)
							{
								modelRoot = CreateModelHelper(partition);
							}

							// The check avoids committing a transaction that is no longer active.
							if (topTransaction.IsActive)
							{
								topTransaction.Commit();
							}
						}

						// Runs after the inner transaction has committed but while the outer one
						// is still open, so its imports are undone by the rollback below if the
						// result has failed.
						this.OnPostLoadModel(serializationResult, partition, fileName, modelRoot);

						// On failure the caller receives null and every change made during this
						// load is rolled back.
						if (serializationResult.Failed)
						{
							modelRoot = null;
							loadTransaction.Rollback();
						}

						if (loadTransaction.IsActive)
						{
							loadTransaction.Commit();
						}
					}

					// Validation runs only after a successful load; the observer copies each
					// validation message into the result for as long as the Validate call lasts.
					if (!serializationResult.Failed && validationController != null)
					{
						using (new SerializationValidationObserver(serializationResult, validationController))
						{
							validationController.Validate(partition, ValidationCategories.Load);
						}
					}
				}
			}

			// Null is returned when no serializer was found or the load failed.
			return modelRoot;
		}

		/// <summary></summary>
		protected virtual bool TryGetEncoding(XmlReader reader, out Encoding encoding)
		{
			// Returns true only when the reader is on the XML declaration and it names an
			// encoding; an unknown name makes Encoding.GetEncoding throw ArgumentException, which
			// the XmlException handler in LoadModel does not catch.
			encoding = null;
			if (reader.NodeType == XmlNodeType.XmlDeclaration)
			{
				string encodingName = reader.GetAttribute("encoding");
				if (!string.IsNullOrWhiteSpace(encodingName))
				{
					encoding = Encoding.GetEncoding(encodingName);
					return true;
				}
			}
			return false;
		}

		private void OnPostLoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Partition partition, string fileName, DomainModel modelRoot)
		{
			// The import runs only for a model marked fresh, and only when the load succeeded.
			if (this.isFreshNewModel && !serializationResult.Failed)
			{
				// The model file is opened a second time and the same stream is handed first to
				// the metadata reader and then to the settings reader, in that order.
				using (FileStream infoStream = File.OpenRead(fileName))
				{
					MetadataContainer metadata = this.GetOpenAccessMetadata(infoStream);
					ModelSettings settings = this.GetModelSettings(infoStream);

					// The flag is cleared before the import calls below run.
					this.isFreshNewModel = false;
					modelRoot.OpenAccessMetadata = metadata;
					modelRoot.Settings = settings;

					// The bridge receives the metadata properties first, then persistent types,
					// then interfaces, and inheritance relations last.
					modelRoot.Bridge.SetMetaModelProperties(metadata);
					modelRoot.Bridge.ImportPersistentTypesToDomainModel(modelRoot.OpenAccessMetadata);
					modelRoot.Bridge.ImportPersistentInterfacesToDomainModel(modelRoot.OpenAccessMetadata);
					modelRoot.Bridge.ImportInheritanceRelationsToDomainModel(modelRoot.OpenAccessMetadata);

					modelRoot.Bridge.OnModelsChanged();

					// Force diagram layout
					EntityDiagramsDiagram diagram = EntityDiagramsSerializationHelper.GetDiagram(modelRoot);

					// A model with no diagram attached skips the layout.
					if (diagram != null)
					{
						diagram.AutoLayoutDiagram();
					}
				}
			}

			// The domain context is initialized for every non-null model, whether fresh or not.
			if (modelRoot != null)
			{
				modelRoot.InitializeDomainContext();
			}
		}

		private ModelSettings GetModelSettings(FileStream fileStream)
		{
			try
			{
				// The two catch clauses rethrow the same exception, so any deserialization error
				// leaves this method unchanged in kind.
				return ModelSettingsSerializer.Deserialize(fileStream);
			}
			catch (System.InvalidOperationException ex)
			{
				throw ex;
			}
			catch (System.NotImplementedException ex)
			{
				throw ex;
			}
		}

		private MetadataContainer GetOpenAccessMetadata(FileStream fileStream)
		{
			// Read followed by MoveToContent moves past the declaration onto the root element that
			// the metadata serializer expects.
			XmlReaderSettings settings = new XmlReaderSettings();
			using (XmlReader reader = XmlReader.Create(fileStream, settings))
			{
				reader.Read();
				reader.MoveToContent();

				try
				{
					return MetadataXmlSerializer.Instance.DeserializeFromReader(reader);
				}
				catch (System.InvalidOperationException ex)
				{
					throw ex;
				}
				catch (System.NotImplementedException ex)
				{
					throw ex;
				}
				finally
				{
					// The finally block runs whether deserialization succeeds or throws, so the
					// reader always tries to advance past the current element.
					SerializationUtilities.SkipToNextElement(reader);
				}
			}
		}

		/// <summary></summary>
		public virtual void SaveModel(DomainModel modelRoot, string fileName)
		{
			// Uses a new SerializationResult, UTF-8 and no default-valued optional properties.
			this.SaveModel(new Microsoft.VisualStudio.Modeling.SerializationResult(), modelRoot, fileName, System.Text.Encoding.UTF8, false);
		}

		/// <summary></summary>
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string fileName)
		{
			this.SaveModel(serializationResult, modelRoot, fileName, System.Text.Encoding.UTF8, false);
		}

		/// <summary></summary>
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string fileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			this.SaveModel(serializationResult, modelRoot, fileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string fileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			if (modelRoot == null)
			{
				throw new System.ArgumentNullException("modelRoot");
			}
			if (string.IsNullOrEmpty(fileName))
			{
				throw new System.ArgumentNullException("fileName");
			}
			if (serializationResult.Failed)
			{
				return;
			}
			// The whole model is first serialized into memory, so a failure during writing never
			// touches the file on disk.
			using (MemoryStream modelMemoryStream = this.InternalSaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				// FileMode.Create truncates or creates the file only at this point, after
				// serialization has succeeded.
				if (!serializationResult.Failed && modelMemoryStream != null)
				{
				// write the stream content to file
					using (System.IO.FileStream writeStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
					using (BinaryWriter ws = new BinaryWriter(writeStream, encoding))
					{
						// BinaryWriter.Write with a byte array writes the bytes as they are; the
						// encoding given to the writer affects only characters and strings, so the
						// bytes keep the encoding chosen by the XmlWriter.
						ws.Write(modelMemoryStream.ToArray());
					}
				}
			}
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal MemoryStream InternalSaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string fileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			// The encoding is recorded on the result so the caller can see which encoding was used
			// to write the file.
			serializationResult.Encoding = encoding;
			DomainXmlSerializerDirectory directory = this.GetDirectory(modelRoot.Store);

			MemoryStream modelMemoryStream = new MemoryStream();
			SerializationContext context = new SerializationContext(directory, fileName, serializationResult);
			// The file name here is only a label in the context; nothing is written to a file by
			// this method.
			this.InitializeSerializationContext(modelRoot.Partition, context, false);
			context.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = EntityDiagramsSerializationHelper.Instance.CreateXmlWriterSettings(context, false, encoding);
			// Disposing the writer before returning flushes all buffered output into the memory
			// stream; the caller owns and disposes the returned stream.
			using (XmlWriter writer = XmlWriter.Create(modelMemoryStream, settings))
			{
				this.WriteRootElement(context, modelRoot, writer);
			}
			return modelMemoryStream;
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		internal MemoryStream InternalSaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, EntityDiagramsDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			DomainXmlSerializerDirectory directory = this.GetDirectory(((Microsoft.VisualStudio.Modeling.ModelElement)(diagram)).Store);

			MemoryStream memoryStream = new MemoryStream();
			SerializationContext context = new SerializationContext(directory, diagramFileName, serializationResult);
			this.InitializeSerializationContext(((Microsoft.VisualStudio.Modeling.ModelElement)(diagram)).Partition, context, false);
			context.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
				// Passes true for isDiagram, so a derived helper can choose different writer
				// settings for diagrams than for models.
				XmlWriterSettings settings = EntityDiagramsSerializationHelper.Instance.CreateXmlWriterSettings(context, true, encoding);
			using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
			{
				this.WriteRootElement(context, diagram, writer);
			}
			return memoryStream;
		}

		/// <summary></summary>
		protected internal virtual DomainModel CreateModelHelper(Microsoft.VisualStudio.Modeling.Partition modelPartition)
		{
			// Creates an empty model in the partition; LoadModel uses it as the fallback when
			// nothing usable was read.
			DomainModel modelRoot = new DomainModel(modelPartition);
			return modelRoot;
		}

		/// <summary></summary>
		public virtual DomainModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.Store store, string modelFileName, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// Creates a new SerializationResult, so a caller of this overload cannot see load
			// messages.
			return this.LoadModelAndDiagram(new Microsoft.VisualStudio.Modeling.SerializationResult(), store, modelFileName, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary></summary>
		public virtual DomainModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Store store, string modelFileName, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}
			// The diagram gets its own new partition in the same store, while the model goes into
			// the default partition.
			Partition diagramPartition = new Partition(store);
			return this.LoadModelAndDiagram(serializationResult, store.DefaultPartition, modelFileName, diagramPartition, diagramFileName, schemaResolver, validationController, serializerLocator);
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		public virtual DomainModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			// The model file name is not checked here; LoadModel performs that check itself.
			if (serializationResult == null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new System.ArgumentNullException("modelPartition");
			}
			if (diagramPartition == null)
			{
				throw new System.ArgumentNullException("diagramPartition");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new System.ArgumentNullException("diagramFileName");
			}
			if (!diagramPartition.Store.TransactionActive)
			{
				throw new System.InvalidOperationException(EntityDiagramsDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}
			// The model is loaded in full, including its own commit or rollback, before the
			// diagram file is opened.
			DomainModel model = this.LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController, serializerLocator);
			if (serializationResult.Failed)
			{
				// On a model failure the diagram is not read; LoadModel has already set the model
				// to null in that case.
				return model;
			}

			EntityDiagramsDiagram retVal = null;
			DomainXmlSerializerDirectory directory = this.GetDirectory(diagramPartition.Store);
			// Without a registered diagram serializer, the model is returned without any diagram.
			DomainClassXmlSerializer serializer = directory.GetSerializer(EntityDiagramsDiagramBase.DomainClassId);
			if (serializer != null)
			{
				// A missing diagram file is not an error: a new diagram is created and linked in
				// the post-processing below.
				if (!File.Exists(diagramFileName))
				{
					retVal = this.CreateDiagramHelper(diagramPartition, model);
				}
				else
				{
					using (FileStream stream = File.OpenRead(diagramFileName))
					{
						SerializationContext serializationContext = new SerializationContext(directory, stream.Name, serializationResult);
						this.InitializeSerializationContext(diagramPartition, serializationContext, true);

						TransactionContext transactionContext = new TransactionContext();
						transactionContext.Add(SerializationContext.TransactionContextKey, serializationContext);
						// Two nested transactions are opened: the inner one covers reading the
						// diagram, the outer one covers the post-load hook, and both carry the
						// serialization context.
						using (Transaction topTransaction = diagramPartition.Store.TransactionManager.BeginTransaction("PostLoad Model and Diagram", true, transactionContext))
						{
							using (Transaction dlTransaction = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true, transactionContext))
							{
								// As for the model, a diagram file of five bytes or fewer is not
								// parsed and a new diagram is created instead.
								if (stream.Length > 5)
								{
									XmlReaderSettings settings = EntityDiagramsSerializationHelper.Instance.CreateXmlReaderSettings(serializationContext, false);
									try
									{
										using (XmlReader reader = XmlReader.Create(stream, settings))
										{
											// No Read precedes this call, so MoveToContent skips
											// any XML declaration straight to the root element.
											reader.MoveToContent();
											retVal = serializer.TryCreateInstance(serializationContext, reader, diagramPartition) as EntityDiagramsDiagram;
											if (retVal != null)
											{
												this.ReadRootElement(serializationContext, retVal, reader, schemaResolver);
											}
										}
									}
									catch (XmlException e)
									{
										SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, e);
									}

									// A read failure discards the partly built diagram by rolling
									// back only the inner transaction; the outer transaction is
									// rolled back after the hook below.
									if (serializationResult.Failed)
									{
										retVal = null;
										dlTransaction.Rollback();
									}
								}
								
								// A new diagram replaces an empty or unrecognized file, but not a
								// failed read.
								if (retVal == null && !serializationResult.Failed)
								{
									retVal = this.CreateDiagramHelper(diagramPartition, model);
								}

								if (dlTransaction.IsActive)
								{
									dlTransaction.Commit();
								}
							}
							
							// Called after the diagram read has committed or rolled back, inside
							// the outer transaction.
							this.OnPostLoadModelAndDiagram(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, model, retVal);

							// On failure the caller receives null and the outer transaction is
							// rolled back.
							if (serializationResult.Failed)
							{
								model = null;
								topTransaction.Rollback();
							}

							if (topTransaction.IsActive)
							{
								topTransaction.Commit();
							}
						}

						// Validation covers only the diagram partition, since LoadModel already
						// validated the model partition.
						if (!serializationResult.Failed && validationController != null)
						{
							using (new SerializationValidationObserver(serializationResult, validationController))
							{
								validationController.Validate(diagramPartition, ValidationCategories.Load);
							}
						}
					}
				}

				// Post-processing - only when there are no fatal errors.
				if (retVal != null)
				{
					// The diagram is attached to the model only after a successful load;
					// PostDeserialization is still called with false after a failure so the
					// diagram can finish in that state.
					if (!serializationResult.Failed)
					{
						retVal.ModelElement = model;
						retVal.PostDeserialization(true);
						// Shapes whose model elements are missing are reported only when the load
						// succeeded.
						this.CheckForOrphanedShapes(retVal, serializationResult);
					}
					else
					{
						retVal.PostDeserialization(false);
					}
				}
			}

			return model;
		}

		/// <summary>
		/// Called inside the outer diagram transaction; its body is empty, so the failure check
		/// that follows reflects only errors from earlier steps.
		/// </summary>
		private void OnPostLoadModelAndDiagram(
			Microsoft.VisualStudio.Modeling.SerializationResult serializationResult,
			Partition modelPartition,
			string modelFileName,
			Partition diagramPartition,
			string diagramFileName,
			DomainModel modelRoot,
			EntityDiagramsDiagram diagram)
		{
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "modelRoot", Justification = "Signature enforced by caller.")]
		protected internal virtual EntityDiagramsDiagram CreateDiagramHelper(Partition diagramPartition, ModelElement modelRoot)
		{
			// Create a new diagram initialized with the current model.
			EntityDiagramsDiagram diagram = new EntityDiagramsDiagram(diagramPartition);

			// The modelRoot argument is not used here; LoadModelAndDiagram links the new diagram
			// to the model by setting ModelElement later.
			return diagram;
		}

		/// <summary></summary>
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string modelFileName, EntityDiagramsDiagram diagram, string diagramFileName)
		{
			this.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, System.Text.Encoding.UTF8, false);
		}
		
		/// <summary></summary>
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string modelFileName, EntityDiagramsDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			this.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DomainModel modelRoot, string modelFileName, EntityDiagramsDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			// modelRoot is not null-checked here, unlike in SaveModel.
			if (serializationResult == null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			if (string.IsNullOrEmpty(modelFileName))
			{
				throw new System.ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new System.ArgumentNullException("diagram");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new System.ArgumentNullException("diagramFileName");
			}
			if (serializationResult.Failed)
			{
				return;
			}
			// Both documents are serialized into memory before either file is written, so a
			// failure while producing either one leaves both files unchanged.
			using (MemoryStream modelMemoryStream = this.InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (serializationResult.Failed)
				{
					return;
				}
				using (MemoryStream diagramMemoryStream = this.InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
				{
					// The model file is written before the diagram file; both are overwritten with
					// FileMode.Create.
					if (!serializationResult.Failed)
					{
						// write the stream content to file
						if (modelMemoryStream != null)
						{
							using (System.IO.FileStream writeStream = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							using (BinaryWriter ws = new BinaryWriter(writeStream, encoding))
							{
								ws.Write(modelMemoryStream.ToArray());
							}
						}
						if (diagramMemoryStream != null)
						{
							using (System.IO.FileStream writeStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							using (BinaryWriter ws = new BinaryWriter(writeStream, encoding))
							{
								ws.Write(diagramMemoryStream.ToArray());
							}
						}
					}
				}
			}
		}

		/// <summary></summary>
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, EntityDiagramsDiagram diagram, string diagramFileName)
		{
			this.SaveDiagram(serializationResult, diagram, diagramFileName, System.Text.Encoding.UTF8, false);
		}
		
		/// <summary></summary>
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, EntityDiagramsDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			this.SaveDiagram(serializationResult, diagram, diagramFileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, EntityDiagramsDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null)
			{
				throw new System.ArgumentNullException("serializationResult");
			}
			if (diagram == null)
			{
				throw new System.ArgumentNullException("diagram");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new System.ArgumentNullException("diagramFileName");
			}
			if (serializationResult.Failed)
			{
				return;
			}
			// As in SaveModel, the diagram file is created or truncated only after the in-memory
			// write has succeeded.
			using (MemoryStream diagramMemoryStream = this.InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed)
				{
					if (diagramMemoryStream != null)
					{
						using (System.IO.FileStream writeStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
						using (BinaryWriter ws = new BinaryWriter(writeStream, encoding))
						{
							ws.Write(diagramMemoryStream.ToArray());
						}
					}
				}
			}
		}

		/// <summary></summary>
		protected virtual void ReadRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlReader reader, ISchemaResolver schemaResolver)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (rootElement == null)
			{
				throw new System.ArgumentNullException("rootElement");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			// The serializer is chosen by the root element's own domain class, so the same method
			// reads both models and diagrams.
			DomainXmlSerializerDirectory directory = this.GetDirectory(rootElement.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(rootElement.GetDomainClass().Id);

			// Check for version mismatch
			CheckVersion(serializationContext, reader);

			// A version mismatch or a bad dslVersion value that marks the result as failed stops
			// the read before any content is deserialized.
			if (!serializationContext.Result.Failed)
			{
				// Create model from root element
				using (reader = TryCreateValidatingReader(schemaResolver, reader, serializationContext))
				{
					// The reader returned by TryCreateValidatingReader is disposed when the read
					// ends, whether it is a new validating wrapper or the original reader.
					serializer.Read(serializationContext, rootElement, reader);
				}
			}
		}

		/// <summary></summary>
		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement rootElement, XmlWriter writer)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (rootElement == null)
			{
				throw new System.ArgumentNullException("rootElement");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			DomainXmlSerializerDirectory directory = this.GetDirectory(rootElement.Store);
			DomainClassXmlSerializer serializer = directory.GetSerializer(rootElement.GetDomainClass().Id);

			// Only non-diagram roots get the schema target namespace; diagrams are written without
			// it.
			RootElementSettings settings = new RootElementSettings();
			if (!(rootElement is Microsoft.VisualStudio.Modeling.Diagrams.Diagram))
			{
				// Specify a non-trivial schema namespace
				settings.SchemaTargetNamespace = "http://www.telerik.com/ORM";
			}
			// This version matches the one CheckVersion expects, so files saved here load without
			// a version-mismatch message.
			settings.Version = new Version(2, 0, 0, 0);
			serializer.Write(serializationContext, rootElement, writer, settings);
		}

		/// <summary></summary>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			// A missing dslVersion attribute is accepted silently; only a present value is
			// checked.
			Version myVersion = new Version(2, 0, 0, 0);
			string version = reader.GetAttribute("dslVersion");
			if (version != null)
			{
				try
				{
					Version fileVersion = new Version(version);
					if (fileVersion != myVersion)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, myVersion, fileVersion);
					}
				}
				catch (ArgumentException)
				{
					// Version parsing throws ArgumentException for too few parts such as "2",
					// FormatException for non-numeric parts such as "a.b", and OverflowException
					// for a part above Int32.MaxValue; each is reported as an invalid dslVersion
					// value.
					EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), version);
				}
				catch (FormatException)
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), version);
				}
				catch (OverflowException)
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), version);
				}
			}
		}

		/// <summary></summary>
		protected virtual XmlReader TryCreateValidatingReader(ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			// Without a schema resolver the reader is returned as it is and no validation takes
			// place.
			if (schemaResolver == null)
			{
				return reader;
			}
			// No silly recursion, we know what our name table is
			XmlSchemaSet schemas = new XmlSchemaSet(reader.NameTable);
			// Walk schemas first
			IEnumerable<string> resolvedNamespaceList = serializationContext.Directory.Namespaces.Select(n => n.TargetNamespace);
			// Namespaces known to the serializer directory are combined with those declared on the
			// reader's current node, and Distinct removes duplicates so each namespace is resolved
			// once.
			resolvedNamespaceList = resolvedNamespaceList.Concat(SerializationUtilities.GetNamespacesFromCurrentNode(reader));
			bool resolvedAll = true;
			foreach (string targetNamespace in resolvedNamespaceList.Distinct())
			{
				// ResolveSchema is placed before the && so it runs for every namespace even after
				// one has failed, and each unresolved namespace gets its own NoSchema message.
				resolvedAll = ResolveSchema(targetNamespace, schemas, schemaResolver, reader, serializationContext) && resolvedAll;
			}

			// Short-circuit validation if we couldn't resolve a schema
			if (resolvedAll && schemas.Count > 0)
			{
				// Validate while we are reading this time
				XmlReaderSettings settings = reader.Settings.Clone();
				// The cloned settings keep the original reader's options and add schema validation
				// over the collected schema set; validation happens only when every namespace
				// resolved and at least one schema was found.
				settings.ConformanceLevel = ConformanceLevel.Auto;
				settings.ValidationType = ValidationType.Schema;
				settings.Schemas = schemas;
				EntityDiagramsSerializationBehaviorSchemaValidationCallback callback = new EntityDiagramsSerializationBehaviorSchemaValidationCallback(serializationContext);
				settings.ValidationEventHandler += new ValidationEventHandler(callback.Handler);
				XmlReader returnReader = XmlReader.Create(reader, settings);
				// The callback is given the wrapping reader after it is created, so validation
				// messages are tied to the reader that raised them.
				callback.Reader = returnReader;
				return returnReader;
			}
			else
			{
				return reader;
			}
		}

		/// <summary></summary>
		protected static bool ResolveSchema(string targetNamespace, XmlSchemaSet schemaSet, ISchemaResolver schemaResolver, XmlReader reader, SerializationContext serializationContext)
		{
			// With several candidate locations, an ambiguity message is added but the first
			// location is still used; with none, a NoSchema message is added and false is
			// returned.
			IList<string> locations = schemaResolver.ResolveSchema(targetNamespace);
			if (locations != null && locations.Count > 0)
			{
				if (locations.Count > 1)
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, targetNamespace, locations[0]);
				}
				schemaSet.Add(targetNamespace, locations[0]);
				return true;
			}
			else
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, targetNamespace);
				return false;
			}
		}

		/// <summary>
		/// Turns schema validation events into serialization messages on the context, tied to the
		/// reader set through Reader.
		/// </summary>
		private sealed class EntityDiagramsSerializationBehaviorSchemaValidationCallback
		{
			SerializationContext serializationContext;
			XmlReader reader;

			internal EntityDiagramsSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				this.serializationContext = serializationContext;
			}

			internal XmlReader Reader
			{
				[System.Diagnostics.DebuggerStepThrough]
				set
				{
					this.reader = value;
				}
			}

			/// <summary>
			/// Each validation event, warnings included, is passed on as a schema validation error
			/// message; if the context is null, events are ignored.
			/// </summary>
			internal void Handler(object sender, ValidationEventArgs e)
			{
				if (this.serializationContext != null)
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.SchemaValidationError(this.serializationContext, this.reader, e.Message);
				}
			}
		}

		/// <summary></summary>
		public virtual string GetSerializedModelString(DomainModel modelRoot, Encoding encoding)
		{
			// A null model yields an empty string rather than an exception.
			string modelContent = string.Empty;
			if (modelRoot == null)
			{
				return modelContent;
			}

			Microsoft.VisualStudio.Modeling.SerializationResult serializationResult = new Microsoft.VisualStudio.Modeling.SerializationResult();
			// An empty file name is passed because the model is only serialized into memory here.
			using (MemoryStream memoryStream = this.InternalSaveModel(serializationResult, modelRoot, string.Empty, encoding, false))
			{
				if (!serializationResult.Failed && memoryStream != null)
				{
					// convert MemoryStream to char[]
					char[] chars = encoding.GetChars(memoryStream.GetBuffer());

					// convert chars to string
					modelContent = new string(chars);

					// get rid of the unneeded 'empty' chars of the string
					int startIndex = modelContent.IndexOf('<');
					// Any characters before the first '<', such as a decoded byte-order mark, are
					// dropped; if no '<' exists the index is -1 and the string is kept as is.
					if (startIndex > 0)
					{
						// remove the unneeded start chars
						modelContent = modelContent.Substring(startIndex);
					}

					// get rid of the unneeded end chars of the string
					modelContent = modelContent.TrimEnd(new char[] { '\0' });
				}
			}

			// On a serialization failure the empty string is returned.
			return modelContent;
		}
		
		/// <summary></summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		protected virtual void CheckForOrphanedShapes(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram, Microsoft.VisualStudio.Modeling.SerializationResult serializationResult)
		{
			// Orphaned shapes are gathered into a list first and handled afterwards, so OnOrphaned
			// is never called while IterateShapes is still walking the diagram.
			List<ShapeElement> orphanedShapes = new List<ShapeElement>();
			diagram.IterateShapes(new OrphanedShapeIterator(orphanedShapes, diagram));
			foreach (ShapeElement orphanedShape in orphanedShapes)
			{
				// Handling stops at the first orphan processed after the result is marked failed;
				// the remaining orphans are left untouched.
				if (serializationResult.Failed)
				{
					break;
				}
				orphanedShape.OnOrphaned(serializationResult);
			}
		}
		
		/// <summary>
		/// Collects into the shared list each shape visited by the diagram's shape iteration that
		/// the diagram reports as orphaned.
		/// </summary>
		private class OrphanedShapeIterator : IShapeIterator
		{
			List<ShapeElement> orphanedShapes;
			Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram;
			internal OrphanedShapeIterator(List<ShapeElement> orphanedShapes, Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			{
				this.orphanedShapes = orphanedShapes;
				this.diagram = diagram;
			}
			public void OnShape(ShapeElement shape)
			{
				if (diagram.IsOrphaned(shape))
				{
					orphanedShapes.Add(shape);
				}
			}
		}

		/// <summary></summary>
		protected internal virtual void InitializeSerialization(Microsoft.VisualStudio.Modeling.Store store)
		{
			// Must run before any instances are loaded, because loading uses the moniker resolver
			// and the behavior registered here.
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}
			// initialize serializers before loading any instances
			DomainXmlSerializerDirectory xmlSerializerDirectory = this.GetDirectory(store);

			// Create a monikerResolver for the dsl domainmodel if one doesn't already exist.
			// This moniker resolver will return elements in the current store with
			// matching monikers... (generally unique, location-independent
			// identifiers usually serialized in the domain model load/save
			// format. All elements have an implicit moniker.)
			IMonikerResolver monikerResolver = store.FindMonikerResolver(EntityDiagramsDomainModel.DomainModelId);
			// The resolver is registered only if none exists yet for this domain model id, so
			// repeated calls keep the first resolver.
			if (monikerResolver == null)
			{
				monikerResolver = new EntityDiagramsSerializationBehaviorMonikerResolver(store, xmlSerializerDirectory);
				store.AddMonikerResolver(EntityDiagramsDomainModel.DomainModelId, monikerResolver);
			}

			// add the serialization behavior
			xmlSerializerDirectory.AddBehavior(EntityDiagramsSerializationBehavior.Instance);
		}

		/// <summary></summary>
		protected virtual void InitializeSerializationContext(Partition partition, SerializationContext serializationContext, bool isLoading)
		{
		}

		/// <summary></summary>
		protected virtual DomainXmlSerializerDirectory GetDirectory(Microsoft.VisualStudio.Modeling.Store store)
		{
			// Every serializer lookup in this class goes through this method.
			return store.SerializerDirectory;
		}

		/// <summary></summary>
		protected internal virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Microsoft.VisualStudio.Modeling.Store store)
		{
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}

			// Only domain models that have a moniker resolver are included, keyed by their domain
			// model id.
			Dictionary<Guid, IMonikerResolver> retVal = new Dictionary<Guid, IMonikerResolver>();
			foreach (DomainModelInfo domainModelInfo in store.DomainDataDirectory.DomainModels)
			{
				if (domainModelInfo.MonikerResolver != null)
				{
					retVal.Add(domainModelInfo.Id, domainModelInfo.MonikerResolver);
				}
			}
			return retVal;
		}

		/// <summary></summary>
		protected internal virtual void WriteExtensions(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			// The element only supplies its partition: every ExtensionElement in that partition,
			// derived types included, is a candidate.
			System.Collections.ObjectModel.ReadOnlyCollection<ModelElement> extensions = element.Partition.ElementDirectory.FindElements(ExtensionElement.DomainClassId, true);
			// Only extension elements not embedded in any parent are written here.
			IEnumerable<ExtensionElement> resultCollection = extensions.Where(e => DomainClassInfo.FindEmbeddingElementLink(e) == null).OfType<ExtensionElement>();
			SerializationUtilities.WriteExtensions(serializationContext, writer, resultCollection);
		}

		/// <summary></summary>
		protected internal virtual void ReadExtensions(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			// Extensions are read only when the reader is on an element named exactly "extensions"
			// (ordinal compare); otherwise nothing is consumed.
			if (string.CompareOrdinal(reader.LocalName, "extensions") == 0)
			{
				SerializationUtilities.ReadExtensions(serializationContext, reader, element.Partition);
			}
		}

		/// <summary></summary>
		internal virtual void WriteAttributeString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			// The base implementation ignores the context and the element; overrides can use them
			// to change how single attributes and elements are written or read.
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		/// <summary></summary>
		internal virtual void WriteElementString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string elementName, string elementValue)
		{
			writer.WriteElementString(elementName, elementValue);
		}

		/// <summary></summary>
		internal virtual string ReadAttribute(SerializationContext serializationContext, ModelElement element, XmlReader reader, string attributeName)
		{
			return reader.GetAttribute(attributeName);
		}

		/// <summary></summary>
		internal virtual string ReadElementContentAsString(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			return reader.ReadElementContentAsString();
		}

		/// <summary></summary>
		internal virtual XmlReaderSettings CreateXmlReaderSettings(SerializationContext serializationContext, bool isDiagram)
		{
			// The loaders call this through the EntityDiagramsSerializationHelper singleton, so an
			// override there controls how model and diagram files are parsed.
			return new XmlReaderSettings();
		}
		
		/// <summary></summary>
		internal virtual XmlWriterSettings CreateXmlWriterSettings(SerializationContext serializationContext, bool isDiagram, Encoding encoding)
		{
			// Writer output is indented and uses the caller's encoding, which matches the encoding
			// used to write the file.
			return new XmlWriterSettings { Indent = true, Encoding = encoding };
		}

		/// <summary>
		/// Helper that validates serialized DSL content and adds any discovered
		/// validation errors to the serialization result. Empty messages are ignored
		/// </summary>
		protected sealed class SerializationValidationObserver : ValidationMessageObserver, IDisposable
		{
			/// <summary>
			/// Messages go to this result only while the observer is registered with the
			/// controller, from construction to Dispose.
			/// </summary>
			private Microsoft.VisualStudio.Modeling.SerializationResult serializationResult;
			private ValidationController validationController;

			/// <summary></summary>
			internal SerializationValidationObserver(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, ValidationController validationController)
			{
				this.serializationResult = serializationResult;
				this.validationController = validationController;
				// The observer is registered as soon as it is constructed, which is why it is used
				// in a using block around Validate.
				this.validationController.AddObserver(this);
			}

			/// <summary></summary>
			~SerializationValidationObserver()
			{
				// With disposing false the controller is not touched; only the result reference is
				// cleared.
				this.Dispose(false);
			}

			/// <summary></summary>
			protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
			{
				// Non-null messages are copied into the serialization result, and the base class
				// is still notified of every message.
				if (addedMessage != null && this.serializationResult != null)
				{
					SerializationUtilities.AddValidationMessage(this.serializationResult, addedMessage);
				}
				base.OnValidationMessageAdded(addedMessage);
			}
			
			/// <summary></summary>
			public void Dispose()
			{
				this.Dispose(true);
				System.GC.SuppressFinalize(this);
			}
			/// <summary>
			/// Disposing unregisters the observer and clears the controller so a second Dispose
			/// does nothing more; the result reference is cleared in both cases.
			/// </summary>
			private void Dispose(bool disposing)
			{
				if (disposing)
				{
					if (this.validationController != null)
					{
						this.validationController.RemoveObserver(this);
						this.validationController = null;
					}
				}
				this.serializationResult = null;
			}
		}
	}
}
