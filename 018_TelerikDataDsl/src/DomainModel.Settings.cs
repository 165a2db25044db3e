using System;
namespace Telerik.Data.Dsl {
	using System;
	using System.Collections;
	using System.Windows.Forms;
    using System.Resources;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using Microsoft.VisualStudio.Modeling.Validation;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;
}
namespace Telerik.Data.Dsl { 
	#region DomainServices

	/// <summary>
	/// Describes the interface for the DSLs implementation of the UIService.
	/// </summary>
	public interface IDslUIService : global::Telerik.OpenAccess.Extensibility.Contracts.Extensibility.IAddinUIService {
		/// <summary>
		/// Takes a WPF Window and returns the same nullable result that WPF's Window.ShowDialog
		/// returns.
		/// </summary>
		global::System.Nullable<bool> ShowDialog(System.Windows.Window window);
		void ShowError(System.Exception ex);
		void ShowError(string message);
		void ShowError(System.Exception ex, string message);
		void ShowMessage(string message);
		void ShowMessage(string message, string caption);
		bool ShowToolWindow(System.Guid toolWindow);
    }

	/// <summary>
	/// Describes the interface for the DSLs implementation of the EditorService.
	/// </summary>
	public interface IDslEditorService {		
		/// <summary>
		/// Opens the association editor on an existing association; the overload below starts from
		/// a source and target class instead.
		/// </summary>
		global::System.Nullable<bool> GetAssociationEditor(Association association);
		global::System.Nullable<bool> GetAssociationEditor(DomainClass source, DomainClass target);
		/// <summary>
		/// Gives the dialog the model settings, the metadata container and the wizard settings at
		/// once, so all three are edited in one place.
		/// </summary>
		global::System.Nullable<bool> GetModelSettingsEditor(ModelSettings settings, Telerik.OpenAccess.Metadata.MetadataContainer container, WizardSettings wizardSettings);		
        System.Nullable<bool> GetAssociationEditor(DomainModel domainModel);
        System.Nullable<bool> ShowValidationDialog(System.Collections.Generic.IEnumerable<Telerik.OpenAccess.Metadata.IValidationDetail> validationDetails, DomainModel domainModel, Telerik.OpenAccess.Metadata.IValidationDetail selectedValidationDetail);
        /// <summary>
        /// The selected changes come back through the out parameter, which the language forces to
        /// be assigned on every return, so check the returned value before using it.
        /// </summary>
        System.Nullable<bool> ShowUpdateFromDatabaseWizard(Telerik.OpenAccess.Metadata.MetadataContainer actualModel, ModelSettings modelSettings, Telerik.OpenAccess.Metadata.Relational.MetaTable selectedTable, WizardSettings wizardSettings, out Telerik.OpenAccess.Metadata.ChangeSetEntry selectedChanges);
        System.Nullable<bool> GetAddNewItemWizard(ModelSettings modelSettings, Telerik.OpenAccess.Metadata.MetadataContainer metadataContainer, WizardSettings wizardSettings);
        System.Nullable<bool> ShowUpdateDatabaseFromModelWizard(Telerik.OpenAccess.Metadata.MetadataContainer actualModel, ModelSettings modelSettings, Telerik.OpenAccess.Metadata.MetadataWorker worker);
        /// <summary>
        /// As with the update wizard, the selection is returned through an out parameter that is
        /// always assigned, whatever the dialog result.
        /// </summary>
        System.Nullable<bool> GetRemoteContextWizard(out Telerik.OpenAccess.Util.IContextData selectedData);
        System.Nullable<bool> GetDynamicDataWizard();
        /// <summary>
        /// The editMode flag tells the editor whether the domain method and stored procedure are
        /// being changed or newly mapped.
        /// </summary>
        System.Nullable<bool> ShowStoredProcedureEditor(DomainModel domainModel, global::Telerik.Data.Dsl.DomainMethod domainMethod, Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure selectedStoredProcedure, bool editMode);
        /// <summary>
        /// The dialog does not validate by itself; the caller passes validation in as a callback
        /// that takes the container and a flag and returns the result, so the caller decides how
        /// validation runs.
        /// </summary>
        System.Nullable<bool> ShowBatchOperationDialog(Telerik.OpenAccess.Metadata.MetadataContainer container, Telerik.OpenAccess.BackendConfiguration backendConfiguration, Telerik.OpenAccess.Metadata.IBatchOperationProvider operationProvider, System.Collections.Generic.IList<Telerik.OpenAccess.Metadata.MetaItem> selectedItems, System.Func<Telerik.OpenAccess.Metadata.MetadataContainer, bool, Telerik.OpenAccess.Metadata.IValidationResult> runValidationAction);
        System.Nullable<bool> GetL2SConversionWizard();
        System.Nullable<bool> GetEFConversionWizard();
        System.Nullable<bool> GetCustomAttributeViewModel(Telerik.OpenAccess.Metadata.MetaItem item);
        void ResetUI();
    }

    /// <summary>
    /// Describes the interface for the DSLs implementation of the ServiceLocator.
    /// </summary>
    public interface IDslServiceLocator {
        /// <summary>
        /// T is limited to reference types, which lets a lookup miss be reported as null.
        /// </summary>
        T GetService<T>() where T : class;
        /// <summary>
        /// The service is typed as object, not T, so the compiler does not check that the instance
        /// actually implements T.
        /// </summary>
        void RegisterService<T>(object service);
        /// <summary>
        /// Unregistering takes the instance as well as the type, so the caller must keep a
        /// reference to what it registered.
        /// </summary>
        void UnRegisterService<T>(object service);
        /// <summary>
        /// Typed shortcuts to the two services used most often, so callers need no GetService call
        /// for them.
        /// </summary>
        IDslUIService UIService { get; }
        IDslEditorService EditorService { get; }
    }
    
    #endregion

    #region Lookup

    /// <summary>
    /// Describes the interface that is expected by the Lookuptable class.
    /// </summary>
    public interface ILookupTable {
        /// <summary>
        /// GetValue returns object, so callers must cast to the type they stored.
        /// </summary>
        void Add(MonikerKey reference, object element);
		bool Remove(MonikerKey key);
		bool Contains(MonikerKey key);
		object GetValue(MonikerKey key);
        void Clear();
    }

    #endregion

    #region Generic filter 

    /// <summary>
    /// Describes an filter that filters elements based on certain behavior.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IModelFilter<T> {
        /// <summary>
        /// Filters in element based on the filters
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        global::System.Collections.Generic.IEnumerable<T> Execute(global::System.Collections.Generic.IEnumerable<T> input);
    }

    #endregion

    #region Validation

    /// <summary>
    /// Describes a view that collects and presents the validation details of a model.
    /// </summary>
    public interface IValidationResultView {
        /// <summary>
        /// The overloads take either a single detail or a batch, with or without the path of the
        /// model file the details belong to.
        /// </summary>
        void RegisterValidationDetail(System.Collections.Generic.IEnumerable<Telerik.OpenAccess.Metadata.IValidationDetail> validationDetails, string modelFilePath);
        void RegisterValidationDetail(Telerik.OpenAccess.Metadata.IValidationDetail validationDetail);
        void RegisterValidationDetail(Telerik.OpenAccess.Metadata.IValidationDetail validationDetail, string modelFilePath);
        void ClearValidationDetails();
        void BringValidationDetailsIntoView();
        /// <summary>
        /// Shows a single detail, unlike ShowValidationDialog on the editor service, which takes
        /// the whole set plus a selected detail.
        /// </summary>
        void ShowValidationDialog(Telerik.OpenAccess.Metadata.IValidationDetail detail);
        System.Collections.Generic.IEnumerable<Telerik.OpenAccess.Metadata.IValidationDetail> GetValidationDetails();
        /// <summary>
        /// The model the registered details belong to.
        /// </summary>
        DomainModel ValidatedModel { get; }
    }

    #endregion
}
namespace Telerik.Data.Dsl.Schema {
    /// <summary>
    /// Can be Create or Migrate. It should determine whether drop-create should be done or to preserve the database.
    /// </summary>
    [Serializable]
    public enum UpdateDatabaseOperation {

        /// <summary>
        /// Create expects the database not to exist yet.
        /// </summary>
        /// <remarks>
        /// Do not change order, idx is used for compatibility
        /// </remarks>
        Create = 0,

        /// <summary>
        /// Migrate expects the database to exist with old version of the schema
        /// It should first look for a schema version number numbers in the
        /// database, then update it according to the schema version number in the
        /// schema.xml file
        /// </summary>
        Migrate = 1
    }

    /// <summary>
    /// Determines how the names for the .SQL changesets are computed. If UseDefaultNaming is specified, 
    /// then the file name will be comprised from 6 digit table count, 6 digit created count, name of the 
    /// database (if present, otherwise the model's name) and "_" between the counters. If UseCustomNaming 
    /// is specified, then the Name property will be used for the script name HINT: the default naming 
    /// allow the use of {database} keyword which will be replaced by the database name during runtime.
    /// </summary>
    [Serializable]
    public enum SchemaUpdateScriptNamingEnumeration {
        /// <summary>
        /// The script is named &lt;&lt;App&gt;&gt;_CreateTables.sql or &lt;&lt;App&gt;&gt;_CreateRemainingTables.sql
        /// depending on the Create/Migrate flag.
        /// </summary>
        UseDefaultNaming = 1,
        /// <summary>
        /// The script is named using the custom naming scheme based on the provided format 
        /// (if the format is empty uses the default naming).
        /// </summary>
        UseCustomNaming = 2
    }

}

namespace Telerik.Data.Dsl.Bridge {

	/// <summary>
	/// The lists are exposed directly, so callers can add or remove entries even though the
	/// properties have no setter.
	/// </summary>
	public interface ISortedChanges {
		System.Collections.Generic.List<global::Telerik.OpenAccess.Metadata.ChangeSetEntry> AddedItems { get; }
		System.Collections.Generic.List<global::Telerik.OpenAccess.Metadata.ChangeSetEntry> ChangedItems { get; }
	}

	/// <summary>
	/// Enum used to determine, whether the changes found by the dynamic model worker should
	/// or should not be automatically synchronized with the actual model and which synchronization options to be used.
	/// </summary>
	public enum NewItemOptions {
		/// <summary>
		/// The new changes are not synchronized with the model.
		/// </summary>
		DoNotAdd,
		/// <summary>
		/// Only the new types will be added.
		/// </summary>
		AddNewTypesOnly,
		/// <summary>
		/// Only the new members will be added.
		/// </summary>
		AddNewMembersOnly,
		/// <summary>
		/// New types and members will be added.
		/// </summary>
		AddAll,
		/// <summary>
		/// What an update applies when the caller names no option: everything.
		/// </summary>
		Default = AddAll
	}

    /// <summary>
    /// Definition to be used when the code needs to be performed when a given model element attribute changes. 
    /// </summary>
    /// <typeparam name="TDslItem">Dsl Item which should be bound to a matching metalvl item</typeparam>
    /// <typeparam name="TMetaItem">Metalvl model item.</typeparam>
    /// <param name="dslItem">Dsl Item which is changing</param>
    /// <param name="metaItem">MetaModel item from the actual model representing the same item.</param>
    public delegate void UpdateDslItemHandler<TDslItem, TMetaItem>(TDslItem dslItem, TMetaItem metaItem);
}
