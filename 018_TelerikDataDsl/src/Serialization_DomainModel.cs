namespace Telerik.Data.Dsl
{
	#region Namespaces
	using System;
	using System.Diagnostics;
	using System.CodeDom.Compiler;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.DiagramDesign;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using Microsoft.VisualStudio.Modeling.Validation;
	using System.ComponentModel.Composition;
	#endregion // Namespaces

	#region EntityDiagramsDomainModelSerializerBase
	/// <summary>
	/// Serialization base class for EntityDiagramsDomainModel.
	/// </summary>
	public abstract class EntityDiagramsDomainModelSerializerBase : IDomainModelSerializer
	{
		/// <summary>
		/// Defines the XML namespace used for the default serialized format of the EntityDiagrams domain model.
		/// </summary>
		public virtual string DomainModelNamespace
		{
			// This namespace must stay identical to the one in the DomainModelSerializer attribute
			// on the derived class, or the two will disagree.
			[DebuggerStepThrough]
			get { return @"http://www.orm-schemas.example/ORM"; }
		}
		/// <summary>
		/// Defines whether models using the EntityDiagrams domain model are serializable.
		/// </summary>
		public virtual bool IsSerializable
		{
			[DebuggerStepThrough]
			get { return true; }
		}
		/// <summary>
		/// Defines the root type of the EntityDiagrams domain model.
		/// </summary>
		public virtual Type DomainModelType
		{
			[DebuggerStepThrough]
			get { return typeof(EntityDiagramsDomainModel); }
		}
		/// <summary>
		/// Defines a file extension for models using the EntityDiagrams domain model.
		/// </summary>
		public string ModelFileExtension
		{
			// The extension has no leading dot and must match the extension given in the
			// serializer attribute.
			[DebuggerStepThrough]
			get { return @"rlinq"; }
		}

		/// <summary>
		/// Loads a model and it's presentation elements.
		/// This may be done in a single xml file when sharing is enabled or in two xml files when sharing is disabled.
		/// </summary>
		public virtual ModelElement LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISerializerLocator serializerLocator)
		{
			#region Argument Validation/Assertion

			// All argument checks run before the helper is called, so a bad argument never reaches
			// the shared helper instance.
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}

			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			if (String.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}

			#endregion

			// Two arguments are passed as null, and the serializer locator is forwarded unchanged.
			return EntityDiagramsSerializationHelper.Instance.LoadModel(serializationResult, partition, fileName, null, null, serializerLocator);
		}

		/// <summary>
		/// Saves a model and it's presentation elements.
		/// This may be done in a single xml file when sharing is enabled or in two xml files when sharing is disabled.
		/// </summary>
		public void SaveModel(SerializationResult serializationResult, ModelElement modelRoot, string fileName, System.Text.Encoding encoding)
		{
			#region Argument Validation/Assertion

			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}

			if (modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			// Only a DomainModel root can be saved. Any other element type is rejected with a
			// localized message that names its runtime type.
			DomainModel serializedRoot = modelRoot as DomainModel;
			if (serializedRoot == null)
			{
				// This uses the same shared resource manager as the serialization messages, so the
				// key "InvalidSaveRootElementType" must exist there.
				string assertMessageFormat = EntityDiagramsDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType");
				string assertMessage = string.Format(CultureInfo.CurrentCulture, assertMessageFormat, modelRoot.GetType().ToString());
				throw new ArgumentException(assertMessage, "modelRoot");
			}

			if (String.IsNullOrEmpty(@"fileName"))
			{
				throw new ArgumentNullException("fileName");
			}

			#endregion

			// The checked root, not the raw modelRoot, is passed on. The encoding is forwarded as
			// received.
			EntityDiagramsSerializationHelper.Instance.SaveModel(serializationResult, serializedRoot, fileName, encoding, true);
		}

		/// <summary>
		/// Calculate the diagram file name based on the model file name.
		/// </summary>
		public virtual string CalculateDiagramFileName(string modelFileName)
		{
			#region Argument Validation/Assertion
			if (String.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			#endregion

			// The model extension is kept and ".diagram" is appended, so "Model.rlinq" becomes
			// "Model.rlinq.diagram".
			return modelFileName + ".diagram";
		}

		/// <summary>
		/// This method is invoked to serialize a model and a diagram when serialization
		/// has been split between two files. This method gets invoked when diagramPartition
		/// is not null on LoadModel.
		/// </summary>
		public ModelElement LoadModelAndDiagram(SerializationResult serializationResult,
			Partition modelPartition,
			string modelFileName,
			Partition diagramPartition,
			string diagramFileName,
			ISerializerLocator serializerLocator)
		{
			#region Argument Validation/Assertion
			// Every partition and file name is checked before loading, so neither file is touched
			// when any argument is invalid.
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new ArgumentNullException("modelPartition");
			}
			if (String.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagramPartition == null)
			{
				throw new ArgumentNullException("diagramPartition");
			}
			if (String.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			#endregion

			// The same two null arguments as in LoadModel are passed, here after the diagram
			// partition and file name.
			return EntityDiagramsSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, null, null, serializerLocator);
		}

		/// <summary>
		/// This method is invoked to serialize a model and a diagram when serialization
		/// has been split between two files. This method gets invoked when diagram is not null
		/// on SaveModel.
		/// </summary>
		public void SaveModelAndDiagram(SerializationResult serializationResult, 
			ModelElement modelRoot, string modelFileName, 
			ModelElement diagram, string diagramFileName,
			System.Text.Encoding encoding)
		{
			#region Argument Validation/Assertion
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if(modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if (String.IsNullOrEmpty(@"modelFileName"))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new ArgumentNullException("diagram");
			}
			if (String.IsNullOrEmpty(@"diagramFileName"))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// The root type is checked before the diagram type, so an invalid root is reported
			// even when the diagram is also invalid.
			DomainModel serializedRoot = modelRoot as DomainModel;
			if (serializedRoot == null)
			{
				string assertMessageFormat = EntityDiagramsDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType");
				string assertMessage = string.Format(CultureInfo.CurrentCulture, assertMessageFormat, modelRoot.GetType().ToString());
				throw new ArgumentException(assertMessage, "modelRoot");
			}
			// The diagram must be an EntityDiagramsDiagram. Any other diagram type is rejected
			// with its runtime type name in the message.
			EntityDiagramsDiagram diagramData = diagram as EntityDiagramsDiagram;
			if (diagramData == null)
			{
				// The key "InvalidSaveDiagramType" must exist in the shared resource manager for
				// this error text.
				string assertMessageFormat = EntityDiagramsDomainModel.SingletonResourceManager.GetString("InvalidSaveDiagramType");
				string assertMessage = string.Format(CultureInfo.CurrentCulture, assertMessageFormat, diagram.GetType().ToString());
				throw new ArgumentException(assertMessage, "diagram");
			}
			#endregion

			// The typed root and diagram are passed on, so the helper always receives a
			// DomainModel and an EntityDiagramsDiagram.
			EntityDiagramsSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, serializedRoot, modelFileName, diagramData, diagramFileName, encoding, true);
		}
	}
	#endregion


	#region EntityDiagramsDomainModelSerializer
	/// <summary>
	/// Serialization class for the EntityDiagrams domain model.
	/// </summary>
	[DomainModelSerializer(typeof(EntityDiagramsDomainModel), @"http://www.orm-schemas.example/ORM", @"rlinq")]
	[Export(typeof (IDomainModelSerializer))]
	public class EntityDiagramsDomainModelSerializer : EntityDiagramsDomainModelSerializerBase
	{
	}
	#endregion

}
