/*
 * Fixed English UI text for a stored procedure editor, a wizard that finds model sources and a
 * database update wizard, kept as string constants in three classes. Only
 * StoredProcedureEditorResources does more than declare text. It pairs private title and
 * description constants into static TooltipData objects, built once when the type is initialized,
 * and hands them out through read-only static properties. The other two classes hold only public
 * constants and no logic.
 */
using System;
using System.Linq;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Public constants here are read directly by callers, while the private tooltip constants are
    /// reachable only through the TooltipData properties below.
    /// </summary>
    public class StoredProcedureEditorResources
    {
        /// <summary>
        /// Because these are const, their values are copied into every assembly that reads them at
        /// compile time, so a change shows up elsewhere only after those assemblies are rebuilt.
        /// </summary>
        public const string EditorTitle = "Domain Method Editor";
        public const string StoredProcedureEditorViewTitle = "Configure your domain method";
        public const string ShortName = "Stored Procedure Editor";
        /// <summary>
        /// Message for a duplicate domain method name; this class holds only the text, not the
        /// check that detects the duplicate.
        /// </summary>
        public const string MethodWithThisNameAlreadyExistsError = "Method with this name already exists.";
        public const string NoConnectionError = "No connection string has been found. A connection string is needed for obtaining the procedure schema!";
        public const string ColumnWithNoNameError = "The return schema of your procedure contains columns with no names. Those result sets will be ignored until proper names are assigned to them.";

        /// <summary>
        /// Used twice: public for direct use and also wrapped in generateItemDescription, so
        /// editing it changes both the plain text and the tooltip.
        /// </summary>
        public const string GenerateItemTooltipTitle = "Generate Member";
        public const string GenerateItemTooltipDescription = "Specifies if the custom class will contain mapping to this column. If turned off the data from this column will not be retrieved.";
        public const string UnableToRetrieveResultShapeMessage = "Unable to retrieve the result shape.";
        /// <summary>
        /// From here on the title and description pairs are private; each pair is read only by the
        /// TooltipData initializer of the same name below.
        /// </summary>
        const string NoneOptionToolTipTitle = "None";
        const string NoneOptionToolTipDescription = "Specifies that the method will return no result set. The only value returned by the method will be the rows affected";
        const string ScalarOptionTooltipTitle = "Scalar";
        const string ScalarOptionTooltipDescription = "Specifies that a single result in the form of a scalar value will be returned. This can be result of AVG sql functions.";
        const string PersistentOptionTooltipTitle = "Persistent Type";
        const string PersistentOptionTooltipDescription = "Specifies that a collection of persistent types will be returned from this procedure. This can be the result of Select * from Customers;";
        const string ComplexTypeOptionTooltipTitle = "Complex Type";
        const string ComplexTypeOptionTooltipDescription = "Specifies that a custom class will be generated. The class will mimic the stored procedure result shape one to one.";

        const string FunctionNameTooltipTitle = "Domain Method Name";
        const string FunctionNameTooltipDescription = "Specifies the name of the domain method that will be generated on the context.";

        /// <summary>
        /// The retrieve-schema tooltip states the connection-string requirement also carried by
        /// NoConnectionError, and the update and create complex type tooltips in turn depend on
        /// that retrieval, as their texts say.
        /// </summary>
        const string RetrieveSchemaTooltipTitle = "Retrieve schema";
        const string RetrieveSchemaTooltipDescription = "Connects to the database and retrieves the stored procedure return schema. Note that you will need a valid connection string to perform this operation!";

        const string UpdateComplexTypeTooltipTitle = "Update Complex Type";
        const string UpdateComplexTypeTooltipDescription = "Updates a custom type with the latest stored procedure result schema. Note that you need to retrieve the schema first to perform this operation!";

        const string CreateComplexTypeTooltipTitle = "Create Complex Type";
        const string CreateComplexTypeTooltipDescription = "Creates a custom type that represents the stored procedure result shape. Note that you need to retrieve the schema first to perform this operation!";

        const string ChooseProcedureTooltipTitle = "Select Procedure";
        const string ChooseProcedureTooltipDescription = "Select one of the procedures that are already imported in your model.";

        const string ChooseComplexTypeTooltipTitle = "Select Complex Type";
        const string ChooseComplexTypeTooltipDescritpion = "Select one of the complex types that are already present in your model.";

        const string ChooseResultSetTooltipTitle = "Select Result Set";
        const string ChooseResultSetTooltipDescription = "If your stored procedure returns more than one result set you can switch them from here.";

        const string ChoosePersistentTypeTooltipTitle = "Select Persistent Type";
        const string ChoosePersistentTypeTooltipDescription = "Select one of the persistent types that are already present in your model.";

        const string ChooseScalarTypeTooltipTitle = "Select Scalar Type";
        const string ChooseScalarTypeTooltipDescription = "Select a scalar type to which your result will be mapped.";

        const string GenerateReturnValueOverloadTooltipTitle = "Generate method overload for the procedure's return value";
        const string GenerateReturnValueOverloadTooltipDescritpion = "A new method overload providing the stored procedure return code as an out parameter will be generated.";




        /// <summary>
        /// Static initializers run once, in textual order, before the class is first used; the
        /// constants they read are compile-time values, so that order does not matter here.
        /// </summary>
        static TooltipData generateItemDescription = new TooltipData(GenerateItemTooltipTitle, GenerateItemTooltipDescription);

        /// <summary>
        /// Each field pairs one Title constant with its matching Description constant; a new
        /// tooltip needs a new pair, a field here and a property below.
        /// </summary>
        static TooltipData noneOptionDescription = new TooltipData(NoneOptionToolTipTitle, NoneOptionToolTipDescription);

        static TooltipData scalarOptionDescription = new TooltipData(ScalarOptionTooltipTitle, ScalarOptionTooltipDescription);

        static TooltipData persistentOptionDescription = new TooltipData(PersistentOptionTooltipTitle, PersistentOptionTooltipDescription);

        static TooltipData complexTypeOptionDescription = new TooltipData(ComplexTypeOptionTooltipTitle, ComplexTypeOptionTooltipDescription);

        static TooltipData functionNameDescription = new TooltipData(FunctionNameTooltipTitle, FunctionNameTooltipDescription);

        static TooltipData retrieveSchemaDescription = new TooltipData(RetrieveSchemaTooltipTitle, RetrieveSchemaTooltipDescription);

        static TooltipData updateComplexTypeDescription = new TooltipData(UpdateComplexTypeTooltipTitle, UpdateComplexTypeTooltipDescription);

        static TooltipData createComplexTypeDescription = new TooltipData(CreateComplexTypeTooltipTitle, CreateComplexTypeTooltipDescription);

        static TooltipData chooseProcedureDescription = new TooltipData(ChooseProcedureTooltipTitle, ChooseProcedureTooltipDescription);

        static TooltipData chooseComplexTypeDescritpion = new TooltipData(ChooseComplexTypeTooltipTitle, ChooseComplexTypeTooltipDescritpion);

        static TooltipData chooseResultSetDescription = new TooltipData(ChooseResultSetTooltipTitle, ChooseResultSetTooltipDescription);

        static TooltipData choosePersistentTypeDescritpion = new TooltipData(ChoosePersistentTypeTooltipTitle, ChoosePersistentTypeTooltipDescription);

        static TooltipData chooseScalarTypeDescritpion = new TooltipData(ChooseScalarTypeTooltipTitle, ChooseScalarTypeTooltipDescription);

        static TooltipData generateReturnValueOverloadDescritpion = new TooltipData(GenerateReturnValueOverloadTooltipTitle, GenerateReturnValueOverloadTooltipDescritpion);


        /// <summary>
        /// Every call returns the same object created at type initialization, so any change made to
        /// it through one caller is seen by all others.
        /// </summary>
        public static TooltipData GenerateItemDescription
        {
            get { return StoredProcedureEditorResources.generateItemDescription; }
        }

        public static TooltipData NoneOptionDescription
        {
            get { return StoredProcedureEditorResources.noneOptionDescription; }
        }

        public static TooltipData ScalarOptionDescription
        {
            get { return StoredProcedureEditorResources.scalarOptionDescription; }
        }

        public static TooltipData PersistentOptionDescription
        {
            get { return StoredProcedureEditorResources.persistentOptionDescription; }
        }

        public static TooltipData ComplexTypeOptionDescription
        {
            get { return StoredProcedureEditorResources.complexTypeOptionDescription; }
        }

        public static TooltipData FunctionNameDescription
        {
            get { return StoredProcedureEditorResources.functionNameDescription; }
        }

        public static TooltipData RetrieveSchemaDescription
        {
            get { return StoredProcedureEditorResources.retrieveSchemaDescription; }
        }

        public static TooltipData UpdateComplexTypeDescription
        {
            get { return StoredProcedureEditorResources.updateComplexTypeDescription; }
        }

        public static TooltipData CreateComplexTypeDescription
        {
            get { return StoredProcedureEditorResources.createComplexTypeDescription; }
        }

        public static TooltipData ChooseProcedureDescription
        {
            get { return StoredProcedureEditorResources.chooseProcedureDescription; }
        }

        public static TooltipData ChooseResultSetDescription
        {
            get { return StoredProcedureEditorResources.chooseResultSetDescription; }
        }

        public static TooltipData ChooseComplexTypeDescritpion
        {
            get { return StoredProcedureEditorResources.chooseComplexTypeDescritpion; }
        }

        public static TooltipData ChoosePersistentTypeDescritpion
        {
            get { return StoredProcedureEditorResources.choosePersistentTypeDescritpion; }
        }

        public static TooltipData ChooseScalarTypeDescritpion
        {
            get { return StoredProcedureEditorResources.chooseScalarTypeDescritpion; }
        }

        /// <summary>
        /// Last of the fifteen TooltipData properties, one for each static field above.
        /// </summary>
        public static TooltipData GenerateReturnValueOverloadDescritpion
        {
            get { return StoredProcedureEditorResources.generateReturnValueOverloadDescritpion; }
        }
    }

    /// <summary>
    /// Three descriptions of where model metadata can come from: rlinq files in projects, contexts
    /// found in compiled assemblies, and fluent mapping sources read by reflection.
    /// </summary>
    public class RiaWizardResources
    {
        public const string DescriptionForRlinqFile = "Retrieves all Rlinq files from the available projects. The rlinq files are used to construct the metadata needed by the wizard.";
        public const string DescriptionForOpenAccessContext = "Retrieves the Telerik Data Access contexts from the available compiled assemblies. The metadata is constructed from the context via reflection.";
        public const string DescriptionForFluentContext = "Retrieves the fluent mapping sources from the available compiled assemblies. The metadata is constructed from the mapping sources via reflection.";
    }

    /// <summary>
    /// Text for the database update wizard: step titles and subtitles, column labels, progress and
    /// result messages, option labels and their tooltip pairs, all as public constants with no
    /// TooltipData wrappers.
    /// </summary>
    public class UpdateDatabaseFromModelWizardResources
    {
        public const string UpdateDatabaseSetupModelTitle = "Select Changes";
        public const string UpdateDatabaseSetupModelSubTitle = "Selected changes will be applied to your database schema.";

        public const string UpdateDatabaseSummaryModelTitle = "Summary";
        public const string UpdateDatabaseSummaryModelSubTitle = "Set the deployment options. Preview and execute the generated sql script.";

        public const string WizardTitle = "Update Database from Model";

        public const string CreateOperationDescription = "Create operation description";
        public const string MigrateOperationDescription = "Migrate operation description";

        /// <summary>
        /// Short labels that pair the model side with the database side, and an operation with its
        /// old and new values.
        /// </summary>
        public const string FromModelTitle = "From model";
        public const string ToDatabaseTitle = "To database";
        public const string OperationTitle = "Operation";
        public const string OldValueTitle = "Old value";
        public const string NewValueTitle = "New value";

        /// <summary>
        /// Error texts for a null worker and a null change set; the class holds only text, so any
        /// null check that uses them lives with the caller.
        /// </summary>
        public const string WorkerNullError = "The metadata worker instance is null";
        public const string ChangeSetModelNullError = "The change set is null.";


        /// <summary>
        /// Three in-progress messages and one completion message; only
        /// ScriptExecutedSuccessfullyMessage reports a finished step.
        /// </summary>
        public const string ReadingDatabaseSchemaMessage = "Reading Database Schema...";
        public const string LoadingItemsMessage = "Loading items...";
        public const string ExecutingScriptMessage = "Executing...";
        public const string ScriptExecutedSuccessfullyMessage = "Script executed successfully.";

        /// <summary>
        /// Headings for the update step's options, the summary step's options and the script file
        /// deployment section.
        /// </summary>
        public const string UpdateOptionsTitle = "Update Options";

        public const string SummaryOptionsTitle = "Summary Options";

        
        public const string DeploymentOptionsTitle = "Script File Deployment";

        public const string CreateDatabaseTitle = "Create Database";
        public const string CreateDatabaseSubTitle = "Generates data definition language (DDL) for creating a database from an existing conceptual model.";

        public const string MigrateDatabaseTitle = "Migrate Database";
        public const string MigrateDatabaseSubTitle = "Generates data definition language (DDL) for updating(migrating) an existing database.";

        public const string DropTablesInDatabaseTitle = "Allow table removal";
        /// <summary>
        /// The \n\n escapes put a blank line between the description and the WARNING sentence
        /// wherever the text is shown as-is.
        /// </summary>
        public const string DropTablesInDatabaseSubTitle = "Add drop table actions to the list of possible changes to the database. The removals will be disabled by default and have to be enabled for each table separately.\n\nWARNING: The remove action will irreversibly delete all the data in the selected tables!";

        /// <summary>
        /// Angle brackets and spaces are part of the value, so comparing against it needs the exact
        /// string "&lt; N/A &gt;".
        /// </summary>
        public const string NotAvailable ="< N/A >";
        public const string ModelNameTitle = "Model Name";

        /// <summary>
        /// Button captions for bulk selection and for expanding or collapsing everything at once.
        /// </summary>
        public const string SelectAllButtonTitle = "Select all";
        public const string DeselectAllButtonTitle = "Deselect all";
        public const string ExpandAllButtonTitle = "Expand all";
        public const string CollapseAllButtonTitle = "Collapse all";


        public const string CreateScriptFileTitle = "Create Script File";
        public const string CreateScriptFileAndExecuteTitle = "Create Script File and Execute";
        public const string BrowseButtonTitle = "Browse...";
        public const string DestinationFolderTitle = "Destination Folder";
        public const string AddPrefixTitle = "Add Prefix";
        public const string AppendDateTimeStampTitle = "Append Date-Time Stamp";
        /// <summary>
        /// Ends in a space, so text appended directly after it stays separated from the colon.
        /// </summary>
        public const string ExampleTitle = "Example: ";

        public const string ScriptEditorTitle = "Script to be applied to the database";
        public const string CopyToClipboardTitle = "Copy to Clipboard";
        public const string ExecuteScriptTitle = "Execute Script";

        /// <summary>
        /// Worded as a yes-or-no question; DatabaseCreateCaption below is its matching short title.
        /// </summary>
        public const string DatabaseCreateMessage = "The database you are trying to reach does not exist or you do not have permissions to access it. Do you want to create it?";
        public const string DatabaseCreateCaption = "Create database?";

        public const string NoSQLScriptGeneratedMessage = "No SQL script is generated, because there are no changes in the model.";



        /// <summary>
        /// Each tooltip title repeats the label of the option it describes; for example,
        /// CreateFileTooltipTitle equals CreateScriptFileTitle, so renaming an option means
        /// changing both constants.
        /// </summary>
        public const string CreateFileTooltipTitle = "Create Script File";
        public const string CreateFileTooltipDescription = "When checked, it allows you to specify where the script file will be saved.";



        public const string CreateFileAndExecuteTooltipTitle = "Create Script File and Execute";
        public const string CreateFileAndExecuteTooltipDescription = "When checked, it allows you to specify where the script file will be saved and execute it.";

        public const string DestinationFolderTooltipTitle = "Destination Folder";
        public const string DestinationFolderTooltipDescription = "Specifies the destination folder.";

        public const string AddPrefixTooltipTitle = "Add Prefix";
        public const string AddPrefixTooltipDescription = "Allows you to add a prefix to the script file name.";

        public const string AppendDateTimeStampTooltipTitle = "Append Date-Time Stamp";
        /// <summary>
        /// Only text: this class builds no file name, so if the naming rule described here changes,
        /// this description must be edited by hand to match.
        /// </summary>
        public const string AppendDateTimeStampTooltipDescription = "Allows you to append a Date-Time Stamp to the script file name. By default, the name of the output file will be formed by the name of the connection string, plus the current date-time as a suffix.";

        
    }
}
