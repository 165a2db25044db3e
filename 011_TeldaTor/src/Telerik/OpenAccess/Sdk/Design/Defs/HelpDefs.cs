/*
 * Maps the designer's pages, dialogs, wizard steps and menu commands to help topic addresses held
 * as public string constants. Each address joins one of the private root prefixes to a page path.
 * Every operand is a constant, so the compiler folds each result into a single literal, and
 * assemblies that read these values keep the text they were compiled with. Pages under HNS_Root
 * end in .html, while those under NEW_HNS_Root are extensionless paths.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Design.Defs
{
    /// <summary>
    /// Holds only constants, which callers read through the type name, for example
    /// HelpDefs.CheckSettings.
    /// </summary>
    public class HelpDefs
    {
        private const string HelpNamespace = "ms-help://telerik.openaccess.orm/";
        private const string HNS_SubDir_GUI = "";
        /// <summary>
        /// The root for the older topics; the page names appended to it carry their own .html
        /// extension.
        /// </summary>
        private const string HNS_Root = "http://www.telerik.com/help/openaccess-orm/";
        /// <summary>
        /// The root for the newer topics, whose paths are appended without an extension.
        /// </summary>
        private const string NEW_HNS_Root = "http://docs.telerik.com/data-access/";
		/// <summary>
		/// The root for product site pages; in this class only Menu_DownloadSamplesKit uses it.
		/// </summary>
		private const string Telerik_Root = "http://www.telerik.com/";

        /*                  PAGE HELPS                   */
        public const string CheckSettings = HNS_Root + "check-settings.html";

		/// <summary>
		/// Topics for the reverse engineering pages, grouped by view, by field kind and by class
		/// kind, each a page name under HNS_Root.
		/// </summary>
		public const string HelpGenerateClassesView = HNS_Root + "reverse-engineering-generate.html";
		public const string HelpGridView = HNS_Root + "reverse-engineering-class-view.html";
		public const string HelpTreeView = HNS_Root + "reverse-engineering-tree-view.html";

		public const string HelpFieldSimple = HNS_Root + "reverse-engineering-field-simple.html";
		public const string HelpFieldReference = HNS_Root + "reverse-engineering-field-reference.html";
		public const string HelpFieldManyToMany = HNS_Root + "reverse-engineering-field-many-to-many.html";
		public const string HelpFieldMap = HNS_Root + "reverse-engineering-field-map.html";
		
		public const string HelpClassIgnoreCtrl = HNS_Root + "reverse-engineering-class-ignore.html";
		public const string HelpClassClassCtrl = HNS_Root + "reverse-engineering-class-class.html";
		public const string HelpClassCollectionCtrl = HNS_Root + "reverse-engineering-class-collection.html";
		public const string HelpClassMapCtrl = HNS_Root + "reverse-engineering-class-map.html";
		
		public const string HelpMergeForm = HNS_Root + "reverse-engineering-merge.html";
		public const string HelpOptions = HNS_Root + "reverse-engineering-options.html";

		/// <summary>
		/// This resolves to the same address as HelpOptions, so both constants open the same topic.
		/// </summary>
		public const string ReverseOptionsForm = HNS_Root + "reverse-engineering-options.html";
		/// <summary>
		/// NEW_HNS_Root joined to an empty path, so this constant resolves to the root itself.
		/// </summary>
		public const string AddinOptionsForm = NEW_HNS_Root + "";

		//walkthroughs
		public const string ObjectProvider = HNS_Root + "walkthroughs-single-binding-elements-object-provider.html";
		public const string BackendConfig = HNS_Root + "backend-config.html";
		public const string ObjectView = HNS_Root + "walkthroughs-single-binding-elements-object-view.html";
		public const string OQLQueryBrowser = HNS_Root + "oql-query-browser.html";

		//Mapping properties
		public const string Mapping_Map = HNS_Root + "mapping-properties-map.html";
		public const string Mapping_OneToManyReference_withoutJoinTable = HNS_Root + "mapping-properties-one-to-many-reference-without-join-table.html";
		public const string Mapping_Class = HNS_Root + "mapping-properties-class.html";
		public const string Mapping_ManyToManyReference = HNS_Root + "mapping-properties-many-to-many-reference.html";
		public const string Mapping_SimpleReference = HNS_Root + "mapping-properties-simple-reference.html";
		public const string Mapping_FetchGroups = HNS_Root + "mapping-properties-fetch-groups.html";
		public const string Mapping_Structure = HNS_Root + "mapping-properties-structure.html";
		public const string Mapping_Interface = HNS_Root + "mapping-properties-interface.html";
		public const string Mapping_Enum = HNS_Root + "mapping-properties-enum.html";
		public const string Mapping_StructureMembers = HNS_Root + "mapping-properties-structure-members.html";
		public const string Mapping_BaseTypeField = HNS_Root + "mapping-properties-base-type-field.html";
		public const string Mapping_BasicDatatypeArrays = HNS_Root + "mapping-properties-basic-datatype-arrays.html";
		public const string Mapping_PersistentTypeArrays = HNS_Root + "mapping-properties-persistent-type-arrays.html";
		public const string Mapping_StringTypeArrays = HNS_Root + "mapping-properties-string-type-arrays.html";
		public const string Mapping_Basic_datatypes = HNS_Root + "mapping-properties-basic-datatypes.html";
		public const string Mapping_OneToManyReference_withJoinTable = HNS_Root + "mapping-properties-one-to-many-reference-with-join-table.html";
		public const string Mapping_Index = HNS_Root + "mapping-properties-index.html";

		//item type wizard
		public const string ItemType_SearchMethods = HNS_Root + "mapping-properties-item-type-wizard-search-methods.html";

		//Open Access Menu
		public const string Menu_FrequentlyAskedQuestions = NEW_HNS_Root + "faq/faq-overview";
		public const string Menu_GettingStarted = NEW_HNS_Root + "getting-started/getting-started-root-overview";
		public const string Menu_QuickStartScenarios = NEW_HNS_Root + "quick-start-scenarios/quickstart-overview";
		public const string Menu_ProgrammersGuide = NEW_HNS_Root + "developers-guide/developers-guide-overview";
		public const string Menu_WalkThroughs = HNS_Root + "walkthroughs.html";
		public const string Menu_VSIntegrationOverview = HNS_Root + "basics.html";
		public const string Menu_ContextAPI = NEW_HNS_Root + "feature-reference/api/context-api/feature-ref-api-context-api-overview";
		public const string Menu_FluentAPI = NEW_HNS_Root + "developers-guide/code-only-mapping/fluent-mapping-overview";
		public const string Menu_VisualTools = NEW_HNS_Root + "feature-reference/tools/developemnt-environment-wizards-dialogs-model-tools-overview";
        public const string Menu_APIReference = NEW_HNS_Root + "for-more-help/api-reference-more-help-api-reference";
		public const string Menu_DownloadSamplesKit = Telerik_Root + "data-access/samples-kit";
		/// <summary>
		/// A complete literal rather than one built from a root, so changing the root constants
		/// does not affect it.
		/// </summary>
		public const string Menu_RequestAFeature = "http://feedback.telerik.com/Project/114";
		public const string Menu_OQLReference = HNS_Root + "oql-getting-started.html";

		//Dialogs
		#region Dialog helps
		#region Enable project wizard
		public const string EnableProject_Intro = HNS_Root + "enable-project-intro.html";
		public const string EnableProject_p2_Connection = HNS_Root + "enable-project-p2-connection.html";
		public const string EnableProject_p3_Backend = HNS_Root + "enable-project-p3-backend.html";
		public const string EnableProject_p4_Final = HNS_Root + "enable-project-p4-final.html";
		public const string EnableProject_ExpertWizard = HNS_Root + "enable-project-expert-wizard.html";
		#endregion

		#region Data Form

		public const string DataForm_Intro = HNS_Root + "data-form-intro.html";
		public const string DataForm_p2_ObjectScopeProvider = HNS_Root + "data-form-p2-object-scope-provider.html";
		public const string DataForm_p3_ObjectProvider = HNS_Root + "data-form-p3-object-provider.html";
		public const string DataForm_p4_ObjectView = HNS_Root + "data-form-p4-object-view.html";
		public const string DataForm_p5_DialogLayout = HNS_Root + "data-form-p5-dialog-layout.html";
		public const string DataForm_p6_Final = HNS_Root + "data-form-p6-final.html";

		#endregion

		#region Object Context Provider
		public const string IObjectContextProvider_Intro = HNS_Root + "iobjectcontextprovider-intro.html";
		public const string IObjectContextProvider_page2 = HNS_Root + "iobjectcontextprovider-p2.html";
		#endregion
		#endregion

		/// <summary>
		/// Sits outside the dialog regions but is built from the same HNS_Root prefix.
		/// </summary>
		public const string FetchPlans = HNS_Root + "fetch-plans.html";
    }
}
