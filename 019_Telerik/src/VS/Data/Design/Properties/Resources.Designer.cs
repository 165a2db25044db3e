using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Telerik.VS.Data.Design.Properties
{
	/// <summary>
	/// Strongly-typed resource class for looking up localized strings and images.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	public class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager manager = new ResourceManager("Telerik.VS.Data.Design.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture for all resource lookups.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static Bitmap AddItemWizardBackground
		{
			get { return (Bitmap)ResourceManager.GetObject("AddItemWizardBackground", resourceCulture); }
		}

		public static Bitmap AddItemWizardHeader
		{
			get { return (Bitmap)ResourceManager.GetObject("AddItemWizardHeader", resourceCulture); }
		}

		public static Bitmap AddNewItemWizardHeaderBackground
		{
			get { return (Bitmap)ResourceManager.GetObject("AddNewItemWizardHeaderBackground", resourceCulture); }
		}

		public static string AllowSensitiveDataInfoText
		{
			get { return ResourceManager.GetString("AllowSensitiveDataInfoText", resourceCulture); }
		}

		public static Bitmap apply_all
		{
			get { return (Bitmap)ResourceManager.GetObject("apply_all", resourceCulture); }
		}

		public static Bitmap apply_selected
		{
			get { return (Bitmap)ResourceManager.GetObject("apply_selected", resourceCulture); }
		}

		public static Bitmap back
		{
			get { return (Bitmap)ResourceManager.GetObject("back", resourceCulture); }
		}

		public static string BackendDoesNotMatchProvider
		{
			get { return ResourceManager.GetString("BackendDoesNotMatchProvider", resourceCulture); }
		}

		public static Bitmap compare
		{
			get { return (Bitmap)ResourceManager.GetObject("compare", resourceCulture); }
		}

		public static string ConnectionManager_CorruptConfig
		{
			get { return ResourceManager.GetString("ConnectionManager_CorruptConfig", resourceCulture); }
		}

		public static string ConnectionManager_SaveXmlError
		{
			get { return ResourceManager.GetString("ConnectionManager_SaveXmlError", resourceCulture); }
		}

		public static string ConnectionString
		{
			get { return ResourceManager.GetString("ConnectionString", resourceCulture); }
		}

		public static string ConnectionStringDuplicateIdentifer
		{
			get { return ResourceManager.GetString("ConnectionStringDuplicateIdentifer", resourceCulture); }
		}

		public static string ConnectionStringInvalid
		{
			get { return ResourceManager.GetString("ConnectionStringInvalid", resourceCulture); }
		}

		public static string ConnectionStringInvalidFormat
		{
			get { return ResourceManager.GetString("ConnectionStringInvalidFormat", resourceCulture); }
		}

		public static string ConnectionStringLabelWeb
		{
			get { return ResourceManager.GetString("ConnectionStringLabelWeb", resourceCulture); }
		}

		public static string ConnectionStringNonValidIdentifier
		{
			get { return ResourceManager.GetString("ConnectionStringNonValidIdentifier", resourceCulture); }
		}

		public static string CreateDomainContextWizard
		{
			get { return ResourceManager.GetString("CreateDomainContextWizard", resourceCulture); }
		}

		public static string DataAnnotationsAreNotAvailavle
		{
			get { return ResourceManager.GetString("DataAnnotationsAreNotAvailavle", resourceCulture); }
		}

		public static string DataConnectionInvalid
		{
			get { return ResourceManager.GetString("DataConnectionInvalid", resourceCulture); }
		}

		public static string DbConfigPage_Description
		{
			get { return ResourceManager.GetString("DbConfigPage_Description", resourceCulture); }
		}

		public static string DbConfigPage_Title
		{
			get { return ResourceManager.GetString("DbConfigPage_Title", resourceCulture); }
		}

		public static string DestinationSolutionFolder
		{
			get { return ResourceManager.GetString("DestinationSolutionFolder", resourceCulture); }
		}

		public static string DisallowSensitiveDataInfoText
		{
			get { return ResourceManager.GetString("DisallowSensitiveDataInfoText", resourceCulture); }
		}

		public static string EmptyConnectionStringName
		{
			get { return ResourceManager.GetString("EmptyConnectionStringName", resourceCulture); }
		}

		public static string EmptyModelName
		{
			get { return ResourceManager.GetString("EmptyModelName", resourceCulture); }
		}

		public static string EmptyModelNamespace
		{
			get { return ResourceManager.GetString("EmptyModelNamespace", resourceCulture); }
		}

		public static string EmptyTemplateFilePath
		{
			get { return ResourceManager.GetString("EmptyTemplateFilePath", resourceCulture); }
		}

		public static string Engine_AppConfigException
		{
			get { return ResourceManager.GetString("Engine_AppConfigException", resourceCulture); }
		}

		public static string Engine_AppConfigSuccess
		{
			get { return ResourceManager.GetString("Engine_AppConfigSuccess", resourceCulture); }
		}

		public static string Engine_WebConfigException
		{
			get { return ResourceManager.GetString("Engine_WebConfigException", resourceCulture); }
		}

		public static string Engine_WebConfigSuccess
		{
			get { return ResourceManager.GetString("Engine_WebConfigSuccess", resourceCulture); }
		}

		public static Bitmap Error
		{
			get { return (Bitmap)ResourceManager.GetObject("Error", resourceCulture); }
		}

		public static string ExistingConfigurationFileWarning
		{
			get { return ResourceManager.GetString("ExistingConfigurationFileWarning", resourceCulture); }
		}

		public static Icon File
		{
			get { return (Icon)ResourceManager.GetObject("File", resourceCulture); }
		}

		public static string FinalPage_Description
		{
			get { return ResourceManager.GetString("FinalPage_Description", resourceCulture); }
		}

		public static string FinalPage_Title
		{
			get { return ResourceManager.GetString("FinalPage_Title", resourceCulture); }
		}

		public static Bitmap forward
		{
			get { return (Bitmap)ResourceManager.GetObject("forward", resourceCulture); }
		}

		public static string InvalidDestinationFolderName
		{
			get { return ResourceManager.GetString("InvalidDestinationFolderName", resourceCulture); }
		}

		public static string InvalidModelNamespace
		{
			get { return ResourceManager.GetString("InvalidModelNamespace", resourceCulture); }
		}

		public static string InvalidProjectInSolution
		{
			get { return ResourceManager.GetString("InvalidProjectInSolution", resourceCulture); }
		}

		public static string ModelBuilderWizardFormName
		{
			get { return ResourceManager.GetString("ModelBuilderWizardFormName", resourceCulture); }
		}

		public static string ModelFirstOption
		{
			get { return ResourceManager.GetString("ModelFirstOption", resourceCulture); }
		}

		public static string ModelNamespace
		{
			get { return ResourceManager.GetString("ModelNamespace", resourceCulture); }
		}

		public static string NamespaceAndConnectionStringsSame
		{
			get { return ResourceManager.GetString("NamespaceAndConnectionStringsSame", resourceCulture); }
		}

		public static string NamingRulesPage_Description
		{
			get { return ResourceManager.GetString("NamingRulesPage_Description", resourceCulture); }
		}

		public static string NamingRulesPage_Title
		{
			get { return ResourceManager.GetString("NamingRulesPage_Title", resourceCulture); }
		}

		public static string NewConnection
		{
			get { return ResourceManager.GetString("NewConnection", resourceCulture); }
		}

		public static string NoDataConnectionDialog
		{
			get { return ResourceManager.GetString("NoDataConnectionDialog", resourceCulture); }
		}

		public static string NoDataConnectionDialogFactoryService
		{
			get { return ResourceManager.GetString("NoDataConnectionDialogFactoryService", resourceCulture); }
		}

		public static string ObjectScopeProviderTemplateCS
		{
			get { return ResourceManager.GetString("ObjectScopeProviderTemplateCS", resourceCulture); }
		}

		public static string ObjectScopeProviderTemplateVB
		{
			get { return ResourceManager.GetString("ObjectScopeProviderTemplateVB", resourceCulture); }
		}

		public static Icon OpenAccess
		{
			get { return (Icon)ResourceManager.GetObject("OpenAccess", resourceCulture); }
		}

		public static string ProjectMustBeReloaded
		{
			get { return ResourceManager.GetString("ProjectMustBeReloaded", resourceCulture); }
		}

		public static string ReadingSchema
		{
			get { return ResourceManager.GetString("ReadingSchema", resourceCulture); }
		}

		public static Bitmap redo
		{
			get { return (Bitmap)ResourceManager.GetObject("redo", resourceCulture); }
		}

		public static Bitmap refresh
		{
			get { return (Bitmap)ResourceManager.GetObject("refresh", resourceCulture); }
		}

		public static Bitmap ReverseMappingIcons
		{
			get { return (Bitmap)ResourceManager.GetObject("ReverseMappingIcons", resourceCulture); }
		}

		public static string SchemaFirstOption
		{
			get { return ResourceManager.GetString("SchemaFirstOption", resourceCulture); }
		}

		public static string SelectSchemas
		{
			get { return ResourceManager.GetString("SelectSchemas", resourceCulture); }
		}

		public static string SelectSchemasPage_Description
		{
			get { return ResourceManager.GetString("SelectSchemasPage_Description", resourceCulture); }
		}

		public static string SelectSchemasPage_Title
		{
			get { return ResourceManager.GetString("SelectSchemasPage_Title", resourceCulture); }
		}

		public static string SelectTablesPage_ConfirmNoTables
		{
			get { return ResourceManager.GetString("SelectTablesPage_ConfirmNoTables", resourceCulture); }
		}

		public static string SelectTablesPage_Description
		{
			get { return ResourceManager.GetString("SelectTablesPage_Description", resourceCulture); }
		}

		public static string SelectTablesPage_Title
		{
			get { return ResourceManager.GetString("SelectTablesPage_Title", resourceCulture); }
		}

		public static string SensitiveDataInfoText
		{
			get { return ResourceManager.GetString("SensitiveDataInfoText", resourceCulture); }
		}

		public static string StartPage_Description
		{
			get { return ResourceManager.GetString("StartPage_Description", resourceCulture); }
		}

		public static string StartPage_GenerateFromDBText
		{
			get { return ResourceManager.GetString("StartPage_GenerateFromDBText", resourceCulture); }
		}

		public static string StartPage_ListViewNoSelectionText
		{
			get { return ResourceManager.GetString("StartPage_ListViewNoSelectionText", resourceCulture); }
		}

		public static string StartPage_ModelFirstText
		{
			get { return ResourceManager.GetString("StartPage_ModelFirstText", resourceCulture); }
		}

		public static string StartPage_PromptLabelText
		{
			get { return ResourceManager.GetString("StartPage_PromptLabelText", resourceCulture); }
		}

		public static string StartPage_Title
		{
			get { return ResourceManager.GetString("StartPage_Title", resourceCulture); }
		}

		public static Bitmap Success
		{
			get { return (Bitmap)ResourceManager.GetObject("Success", resourceCulture); }
		}

		public static string TemplateFileDoesNotExist
		{
			get { return ResourceManager.GetString("TemplateFileDoesNotExist", resourceCulture); }
		}

		public static Bitmap treeview_minus
		{
			get { return (Bitmap)ResourceManager.GetObject("treeview_minus", resourceCulture); }
		}

		public static Bitmap treeview_plus
		{
			get { return (Bitmap)ResourceManager.GetObject("treeview_plus", resourceCulture); }
		}

		public static string UnableToReadSchema
		{
			get { return ResourceManager.GetString("UnableToReadSchema", resourceCulture); }
		}

		public static string UnappliedResolutionActions
		{
			get { return ResourceManager.GetString("UnappliedResolutionActions", resourceCulture); }
		}

		public static Bitmap undo
		{
			get { return (Bitmap)ResourceManager.GetObject("undo", resourceCulture); }
		}

		public static string UnsupportedProjectLanguage
		{
			get { return ResourceManager.GetString("UnsupportedProjectLanguage", resourceCulture); }
		}

		public static string UpdateFromDatabasePage_Description
		{
			get { return ResourceManager.GetString("UpdateFromDatabasePage_Description", resourceCulture); }
		}

		public static string UpdateFromDatabasePage_Title
		{
			get { return ResourceManager.GetString("UpdateFromDatabasePage_Title", resourceCulture); }
		}

		public static Bitmap UpdateFromDatabaseToolStripImages
		{
			get { return (Bitmap)ResourceManager.GetObject("UpdateFromDatabaseToolStripImages", resourceCulture); }
		}

		public static string UpdateSchemaFromModelWizardDescriptionClassSelectorPage
		{
			get { return ResourceManager.GetString("UpdateSchemaFromModelWizardDescriptionClassSelectorPage", resourceCulture); }
		}

		public static string UpdateSchemaFromModelWizardDescriptionPreviewPage
		{
			get { return ResourceManager.GetString("UpdateSchemaFromModelWizardDescriptionPreviewPage", resourceCulture); }
		}

		public static string UpdateSchemaFromModelWizardDescriptionSettingsPage
		{
			get { return ResourceManager.GetString("UpdateSchemaFromModelWizardDescriptionSettingsPage", resourceCulture); }
		}

		public static string UpdateSchemaFromModelWizardTitle
		{
			get { return ResourceManager.GetString("UpdateSchemaFromModelWizardTitle", resourceCulture); }
		}

		public static Bitmap Warning
		{
			get { return (Bitmap)ResourceManager.GetObject("Warning", resourceCulture); }
		}

		public static string WhichDataConnectionLabel
		{
			get { return ResourceManager.GetString("WhichDataConnectionLabel", resourceCulture); }
		}
	}
}
