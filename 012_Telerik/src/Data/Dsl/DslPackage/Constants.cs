/*
 * Holds the fixed identifiers and texts shared by the entity-diagram designer package: product and
 * version strings, GUID strings for the package, editor factory, command set and tool windows, the
 * deletion prompts shown to users, and CommandIDs for menu, toolbar, explorer and diagram
 * commands. Every CommandID pairs the one command set GUID string with its own numeric ID, and no
 * two of them share a number. The const members are copied into their callers at compile time. The
 * static readonly Guid and CommandID fields are created once, when the class is first initialized.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

#pragma warning disable 1591

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// This class encapsulates various constant values used in the managed project system.
	/// </summary>
	internal static class Constants
	{
		public const string PLKProductVersion = "2.0";

		/// <summary>
		/// Braced GUID text that LogicalViewGuid parses during type initialization; it must stay in
		/// a form the Guid(string) constructor accepts, or the first use of any static readonly
		/// field here fails with a TypeInitializationException.
		/// </summary>
		public const string LogicalViewString = "{79E996B8-3A65-48AF-BBF8-D11F8B1C050C}";
		/// <summary>
		/// Stored without a leading dot while DefaultDiagramExtension keeps one, so a file name
		/// needs "Model" + "." + DesignerFileExtension to give "Model.rlinq" but only "Model" +
		/// DefaultDiagramExtension to give "Model.diagram".
		/// </summary>
		public const string DesignerFileExtension = "rlinq";
		public const string ProductName = "Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage";
		public const string CompanyName = "Telerik Corp.";
		public const string ProductVersion = "2.0.0.0";
		/// <summary>
		/// Identity GUIDs are kept as const strings because a const can be passed as an attribute
		/// argument, which a static readonly Guid cannot; as consts, their values are copied into
		/// every assembly that reads them, so those assemblies must be rebuilt after a change.
		/// </summary>
		public const string EntityDiagramsPackageId = "0d646c43-ced0-421b-8e65-b293e8bda85b";
		/// <summary>
		/// Written without braces; Guid(string) accepts both this form and the braced form used by
		/// LogicalViewString, so either parses to the same kind of value.
		/// </summary>
		public const string EntityDiagramsEditorFactoryId = "efd58ec6-5ccc-420d-a795-a73e650e37dc";
		public const string DefaultDiagramExtension = ".diagram";
		/// <summary>
		/// Every CommandID below parses this string again during type initialization.
		/// guidEntityDiagramsCommandSet repeats the same literal rather than reading this constant,
		/// so changing the command set means editing both.
		/// </summary>
		public const string EntityDiagramsCommandSetId = "5515220a-72b9-4f36-858d-65df5fcb9ba3";
		/// <summary>
		/// Singular prompt, paired with the plural one below; both are shown with the title in
		/// DeleteDSLItemsConfirmationTitle.
		/// </summary>
		public const string DeleteDSLItemConfirmationMessage = "Are you sure you want to delete this element?";
		public const string DeleteDSLItemsConfirmationMessage = "Are you sure you want to delete these elements?";
		public const string DeleteDSLItemsConfirmationTitle = "Confirm Deletion";
		/// <summary>
		/// Composite format with two slots, {0} for the column and {1} for the property;
		/// string.Format with "Id" and "CustomerId" yields "Do you want to delete the 'Id' column
		/// along with its associated 'CustomerId' property?", while supplying only one argument
		/// throws FormatException.
		/// </summary>
		public const string DeleteDSLPropertyConfirmationMessage = "Do you want to delete the '{0}' column along with its associated '{1}' property?";
		/// <summary>
		/// Plural variant has no format slots, so it can be shown as is, without string.Format.
		/// </summary>
		public const string DeleteDSLPropertiesConfirmationMessage = "Do you want to delete the Columns associated with the selected properties along with the properties?";
		/// <summary>
		/// Same text as DeleteDSLItemsConfirmationTitle but held as a separate constant, so editing
		/// one title leaves the other unchanged.
		/// </summary>
		public const string DeleteDSLPropertiesConfirmationTitle = "Confirm Deletion";
		
		// DefGuidList.guidEntityDiagramsCommandSet
		public static readonly System.Guid guidEntityDiagramsCommandSet = new System.Guid("5515220a-72b9-4f36-858d-65df5fcb9ba3");
		/// <summary>
		/// Parsed once from LogicalViewString when the class initializes, so callers get a ready
		/// Guid without parsing the text themselves.
		/// </summary>
		public static readonly System.Guid LogicalViewGuid = new System.Guid(Constants.LogicalViewString);

		// Add commands
		public static readonly CommandID AddPropertyCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x93);
		/// <summary>
		/// IDs in this group are hexadecimal: after 0x89 (137) the next is 0x90 (144), so 0x8A to
		/// 0x8F fall between them unassigned in this group, and 0x82 is taken by
		/// AddInterfaceCommandId further down.
		/// </summary>
		public static readonly CommandID AddEntityCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x81);
		public static readonly CommandID AddDiagramCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x83);
		public static readonly CommandID AddCollectionCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x84);
		public static readonly CommandID AddEnumCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x85);
		public static readonly CommandID AddServiceCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x86);
		public static readonly CommandID AddFaultContractCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x87);
		public static readonly CommandID AddModuleCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x88);
		public static readonly CommandID AddActorCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x89);
		public static readonly CommandID AddInitialStateCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x90);
		public static readonly CommandID AddActionStateCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x91);
		public static readonly CommandID AddViewStateCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x92);
		public static readonly CommandID AddDecisionPointCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x94);
		public static readonly CommandID AddFinalStateCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x95);
		public static readonly CommandID AddCommentCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x96);
		public static readonly CommandID AddAssociationCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x97);

		// Diagram commands
		public static readonly CommandID LayoutDiagramCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x710);
		/// <summary>
		/// Diagram commands sit at 0x710 and 0x720, just below the toolbar run that starts at
		/// 0x721.
		/// </summary>
		public static readonly CommandID ExportAsImageCommandId = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x720);

		// Standard toolbar commands
		public static readonly CommandID DisplayTypeCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x721);
		public static readonly CommandID InplacePropertyGridCommandId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x722);
		public static readonly CommandID ShowGridCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x723);
		public static readonly CommandID InplaceCommandCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x724);
		public static readonly CommandID ZoomInCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x730);
		public static readonly CommandID ZoomOutCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x740);
		public static readonly CommandID PrintCommandId								= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x741);
		/// <summary>
		/// Each combo has a separate GetList command ID, here 0x760 and 0x770; the mode and
		/// workspace combos below follow the same pairing with 0x772/0x773 and 0x808/0x809.
		/// </summary>
		public static readonly CommandID ZoomComboCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x760);
		public static readonly CommandID ZoomComboGetListCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x770);
		public static readonly CommandID MoveUpCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x790);
		public static readonly CommandID MoveDownCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x800);
		/// <summary>
		/// Distinct from LocateInDiagramCommandId (0x100), because CommandID equality compares both
		/// the GUID and the number, and only the numbers differ.
		/// </summary>
		public static readonly CommandID LocateCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x705);
		public static readonly CommandID CopyCommandId								= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x804);
		public static readonly CommandID CutCommandId								= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x805);
		public static readonly CommandID PastCommandId								= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x806);
		public static readonly CommandID EditWorkspacesCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x807);
		public static readonly CommandID WorkspaceComboCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x808);
		public static readonly CommandID WorkspaceComboGetListCommandId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x809);
		public static readonly CommandID ConfigureModesCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x791);
		public static readonly CommandID ProfilesCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x771);
		public static readonly CommandID ModeComboCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x772);
		public static readonly CommandID ModeComboGetListCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x773);
		public static readonly CommandID ValidateCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x779);
		public static readonly CommandID AboutCommandId								= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x810);
		/// <summary>
		/// Generation commands take 0x780 to 0x783; Validate at 0x779 is not next to them, since
		/// 0x779 is 1913 and 0x780 is 1920.
		/// </summary>
		public static readonly CommandID GenerateCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x780);
		public static readonly CommandID GenerateAllCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x781);
		public static readonly CommandID ReGenerateAllCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x782);
		public static readonly CommandID CleanGeneratedCodeCommandId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x783);

		// Diagram explorer menu
		public static readonly CommandID EntityDiagramsDiagramMenu = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x10000);
		/// <summary>
		/// Menu IDs 0x10000 and 0x10001 go past 16 bits; CommandID keeps its number as an int, so
		/// they fit without truncation.
		/// </summary>
		public static readonly CommandID EntityDiagramsExplorerMenu = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x10001);
		/// <summary>
		/// Uses 0x1, the lowest number in the command set.
		/// </summary>
		public static readonly CommandID ViewEntityDiagramsExplorerCommand = new CommandID(new System.Guid(Constants.EntityDiagramsCommandSetId), 0x1);

		// Explorer and Diagram
		public static readonly CommandID LocateInDiagramCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x100);
		/// <summary>
		/// Explorer add commands use 0x104 to 0x108 and differ from the diagram Add commands above,
		/// so adding an entity from the explorer (0x106) and from the diagram (0x81) are two
		/// different commands.
		/// </summary>
		public static readonly CommandID ExplorerAddComplexTypeCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x104);
		public static readonly CommandID ExplorerAddEntityCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x106);
		public static readonly CommandID ExplorerAddInterfaceCommandId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x107);
		public static readonly CommandID ExplorerAddCommentCommandId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x108);

		// Menu commands
		public static readonly CommandID SyncWithDiagramCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x520);
		public static readonly CommandID MergeSchemaCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x530);
		public static readonly CommandID UpdateSchemaCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x531);
		public static readonly CommandID EditDomainMethodCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x532);
		public static readonly CommandID BatchOperationCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x533);
		public static readonly CommandID ViewMappingDetailsEditorCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x540);
		public static readonly CommandID ViewModelSchemaExplorerCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x541);
		public static readonly CommandID ViewModelObjectExplorerCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x543);
		/// <summary>
		/// 0x10202 lies outside the 0x5xx range of its neighbours; the order of declaration has no
		/// effect, because only the GUID and the number identify a command.
		/// </summary>
		public static readonly CommandID DynamicDataWizardCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x10202);
		public static readonly CommandID SnapToGridCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x550);
		public static readonly CommandID CollapseShapeCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x560);
		public static readonly CommandID ExpandShapeCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x561);
		public static readonly CommandID CollapseAllShapesCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x562);
		public static readonly CommandID ExpandAllCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x563);
		public static readonly CommandID SelectAllCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x564);
		public static readonly CommandID ShowModelSettingsCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x565);
		public static readonly CommandID UpdateModelFromDatabase					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x569);
		public static readonly CommandID UpdateDatabaseFromModelId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x570);
		public static readonly CommandID HideViewsCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x566);
		public static readonly CommandID UpgradeProjectCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x567);
		public static readonly CommandID UpgradeProjectReferencesCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x568);
		/// <summary>
		/// Menu and context variants of a conversion are separate commands (0x571 and 0x572, and
		/// 0x581 and 0x576 for the EF pair), so each must be registered on its own.
		/// </summary>
		public static readonly CommandID ConvertFromL2SCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x571);
		public static readonly CommandID ConvertFromL2SCommandContextId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x572);
		public static readonly CommandID UpdateClassFromDatabaseCommandId			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x573);
		public static readonly CommandID CreateTableCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x574);
		/// <summary>
		/// Takes 0x82, the value left open in the Add group above, although it is declared among
		/// the menu commands.
		/// </summary>
		public static readonly CommandID AddInterfaceCommandId						= new CommandID(new Guid(Constants.EntityDiagramsCommandSetId), 0x82);
		public static readonly CommandID EditTableCommandId							= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x575);
		public static readonly CommandID ConvertFromEFCommandContextId				= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x576);
		public static readonly CommandID ConvertFromEFCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x581);
		public static readonly CommandID UnmapTableCommandId						= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x578);
		public static readonly CommandID EditAssociationCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x577);
		// Model Mapping Detail Editor Command Definitions
		public static readonly CommandID ShowAllConnectorsCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x706);
		/// <summary>
		/// Mapping-details commands take 0x706 to 0x709, right after LocateCommandId at 0x705, so a
		/// new ID in this area must avoid that run.
		/// </summary>
		public static readonly CommandID HideAllConnectorsCommandId					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x707);
		public static readonly CommandID RefactorMetadataCommandID					= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x708);
		public static readonly CommandID EditAssociationOnPropertyCommandID			= new CommandID(new Guid(EntityDiagramsCommandSetId), 0x709);

		/// <summary>
		/// Diagram membership commands sit in the 0x1002 to 0x1007 range, above every toolbar and
		/// menu ID except the 0x10000-range menus.
		/// </summary>
		public static readonly CommandID DeleteFromDiagramId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x1002);
		public static readonly CommandID CopyToNewDiagramId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x1003);

		public static readonly CommandID MoveToNewDiagramId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x1005);
		public static readonly CommandID IncludeRelatedId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x1006);
		public static readonly CommandID IncludeHierarchyId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x1007);

		/// <summary>
		/// Raw uint rather than a CommandID, so a caller pairs it with the command set itself, e.g.
		/// new CommandID(guidEntityDiagramsCommandSet, (int)cmdidMRUList); the cast is needed
		/// because CommandID takes an int.
		/// </summary>
		public const uint cmdidMRUList = 0x900;

		// Multi-diagram menu
		public static readonly CommandID MultiDiagramMenuId = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x10007);

		// Strings
		public const string DslModelItemTemplate = "EntityDiagrams.zip";
		/// <summary>
		/// Display text for the product, separate from ProductName above, which holds a dotted
		/// type-style name.
		/// </summary>
		public const string ProductNameBase = "Telerik Data Access DSL";
		public const string ProductDescription = "Visual Designer for Telerik Data Access";
		/// <summary>
		/// Tool window IDs are kept as plain strings; each becomes a Guid only where a caller
		/// parses it, so a malformed value shows up there and not during type initialization.
		/// </summary>
		public const string ModelMappingDetailsToolWindowId = "78E5D19F-7A67-4f8d-A63B-6CA9F20F92C1";
		public const string ModelSchemaExplorerToolWindowId = "EB482E51-9E28-4f2e-B400-C8F0CC4DCAA6";
		public const string ModelExplorerToolWindowId = "3648654B-7D00-4F73-A54C-15A22466B319";
		/// <summary>
		/// Options page subcategory name; as a const it can be used in attribute arguments.
		/// </summary>
		public const string OptionsPageGeneralSubCategory = "General";
	}
}
