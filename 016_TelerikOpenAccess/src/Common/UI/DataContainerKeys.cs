/*
 * Defines public string constants named as keys for shared data, such as the project, the service
 * provider, model and wizard settings, selected items, code generation choices and UI options.
 * Keeping them in one class gives every user the same spelling of a key. Because they are const,
 * the values are copied into each calling assembly at compile time, so changing a value also
 * requires rebuilding those callers.
 */
namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A key says nothing about the type of the value stored under it, so code that writes a key
    /// and code that reads it must agree on that type.
    /// </summary>
    public class DataContainerKeys
    {
        /// <summary>
        /// Values should stay distinct, because two constants with the same string would address
        /// the same entry.
        /// </summary>
        public const string Project = "Project";

        public const string ServiceProvider = "ServiceProvider";

        public const string OpenAccessContextData = "OpenAccessContextData";

        public const string SelectedContextData = "SelectedContextData";

        public const string DomainServiceName = "DomainServiceName";

        public const string ModelSettings = "ModelSettings";

        public const string WizardSettings = "WizardSettings";

        public const string DomainModelTypeOption = "DomainModelTypeOption";

        public const string MetadataContainer = "MetadataContainer";

        public const string ActualModel = "ActualModel";

        public const string ModelName = "ModelName";

        public const string AssociationDataModel = "AssociationDataModel";

        public const string DslBridge = "DslBridge";

        public const string GenerateMultipleFiles = "GenerateMultipleFiles";
        
        public const string ImplementINotifyPropertyChanging = "ImplementINotifyPropertyChanging";

        public const string ImplementINotifyPropertyChanged = "ImplementINotifyPropertyChanged";

        public const string ImplementIDataErrorInfo = "ImplementIDataErrorInfo";

        public const string GenerateDataAnnotationAttributes = "GenerateDataAnnotationAttributes";

        public const string ImplementISerializable = "ImplementISerializable";

        public const string IgnoreReferenceSide = "IgnoreReferenceSide";

        public const string IgnoreCollectionSide = "IgnoreCollectionSide";

        public const string InitialCatalog = "InitialCatalog";

        public const string UseSchemaAsNamespace = "UseSchemaAsNamespace";

        public const string CreateDiagramPerSchema = "CreateDiagramPerSchema";

        public const string SelectedTable = "SelectedTable";

        public const string SelectedModelTimestamp = "SelectedModelTimestamp";

        public const string IncludeEmptyContextOption = "IncludeEmptyContextOption";

        public const string DefaultContextName = "DefaultContextName";

        public const string ContextNameLabelText = "ContextNameLabelText";

        public const string SelectMetadataSourceViewTitle = "SelectMetadataSourceViewTitle";

        public const string SelectMetadataSourceViewDescription = "SelectMetadataSourceViewDescription";

        public const string AddDomainServiceViewTitle = "AddDomainServiceViewTitle";

        public const string ShowEnableClientAccessOption = "ShowEnableClientAccessOption";

        public const string ShowODataEndpointOption = "ShowODataEndpointOption";

        public const string ShowGenerateMetadataClassesOption = "ShowGenerateMetadataClassesOption";

        public const string AvailableMetadataSourceTypes = "AvailableMetadataSourceTypes";

        /// <summary>
        /// The value is "ChangeSetModel", without the Key suffix of the constant's name. Code that
        /// uses the literal instead of the constant must use that value.
        /// </summary>
        public const string ChangeSetModelKey = "ChangeSetModel";

        public const string BackendMetadataContainer = "BackendMetadataContainer";

        public const string UpdateDatabaseOperation = "UpdateDatabaseOperation";

        public const string MetadataWorker = "MetadataWorker";

        public const string ActiveDocumentPath = "ActiveDocumentPath";

        public const string DomainMethod = "DomainMethod";

        public const string EditMode = "EditMode";

        public const string DomainModel = "DomainModel";

        public const string MetaStoredProcedures = "MetaStoredProcedures";

        public const string BatchOperationProvider = "BatchOperationProvider";

        public const string BackendConfiguration = "BackendConfiguration";  

        public const string ShowValidationResultAction = "ShowValidationResultAction";

        public const string RunValidationAction = "RunValidationAction";

        public const string DDLScriptFileName = "DDLScriptFileName";

        public const string DeploymentProjectName = "DeploymentProjectName";

        public const string OpenDDLScriptFile = "OpenDDLScriptFile";

        public const string ShowAllTablesFromDatabase = "ShowAllTablesFromDatabase";

        public const string SelectedStoredProcedure = "SelectedStoredProcedure";

        public const string SelectedMembers = "SelectedMembers";

        public const string DataSourceState = "DataSourceState";

        public const string DataSource = "DataSource";

        public const string SelectConfiguration = "SelectConfiguration";

        public const string DataSourceConfiguration = "DataSourceConfiguration";

        public const string OrderByConfiguration = "OrderByConfiguration";

        public const string WhereConfiguration = "WhereConfiguration ";

        public const string SelectedPersistentTypes = "SelectedPersistentTypes";

        public const string CanUseRadControls = "CanUseRadControls";

        public const string ShouldUseRadControls = "ShouldUseRadControls";

        public const string DeployDynamicRadGrid = "DeployDynamicRadGrid";
        /// <summary>
        /// The public constructor allows instances, but every other member is a constant reached
        /// through the type, so an instance carries no state.
        /// </summary>
        public DataContainerKeys()
        {
        }

        /// <summary>
        /// These constants follow the constructor but behave like the rest; the order of members
        /// has no effect.
        /// </summary>
        public const string DocData = "DocData";

        public const string SelectionService = "SelectionService";

        public const string CommandProvider = "CommandProvider";
    }
}
