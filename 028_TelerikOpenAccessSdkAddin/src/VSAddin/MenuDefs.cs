/*
 * Builds the add-in's menu trees for three host menus (the main menu bar, the Project menu and the
 * Web Project Folder menu) in one of two layouts: GenerateDslMenus for the model-based commands
 * and GenerateOldMenus for the older mapping and configuration commands. Each builder creates
 * MenuEntry objects that pair a caption and tooltip with a query handler and an exec handler from
 * VSHandler, with the add-in in Tag. It nests them under one top-level entry per MenuDefinition
 * and returns the three definitions in a MenuOperations built from the add-in instance. Both
 * builders call GenerateHelpMenu, whose flag adds two extra items for the older layout. Several
 * entry objects are added to more than one of the three trees.
 */
using System;
using Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
	/// <summary>
	/// Holds every caption and tooltip as a constant, plus the static builders that assemble them
	/// into menus. An ampersand in a caption marks the next letter as the menu access key, so
	/// "Teleri&amp;k" shows as Telerik with K as its key.
	/// </summary>
	class MenuDefs
	{
		/// <summary>
		/// Instances hold no state; the builders are static and need no object.
		/// </summary>
		public MenuDefs()
		{
		}

		/// <summary>
		/// Host menu names that each MenuDefinition is positioned against through AddPosition.
		/// </summary>
		private const string visualStudioMainMenu = @"MenuBar";
		private const string visualStudioProjectMenu = @"Project";
		private const string visualStudioWebProjectMenu = @"Web Project Folder";

		/// <summary>
		/// Two spellings of the Telerik caption, one with an access key and one without; both
		/// main-menu definitions register a position under each spelling.
		/// </summary>
		private const string telerikMenu = @"Teleri&k";
		private const string telerikMenuOld = @"Telerik";
		/// <summary>
		/// Caption and tooltip of the single top-level entry that every definition in both layouts
		/// uses as its root.
		/// </summary>
		private const string openaccessMenu = @"&Telerik Data Access";
		private const string openaccessMenuToolTip = @"Telerik Data Access functionality.";

		private const string addDomainModel = @"Add Domain M&odel...";
		private const string addDomainModelToolTip = @"Opens the add new item wizard to add a Telerik Data Access Domain Model.";
		private const string addDomainService = @"Add Domain S&ervice...";
		private const string addDomainServiceToolTip = @"Opens the add new item wizard to add a Telerik Data Access Domain Service for RIA.";
		private const string addFluentModel = @"Add Flue&nt Model...";
		private const string addFluentModelTollTip = @"Opens the add new item wizard to add a Telerik Data Access Fluent Model.";
		private const string upgradeReferences = @"Upgrade &References";
		private const string upgradeReferencesToolTip = @"Upgrades the Project references to the most latest version installed.";

		private const string convertToDomainModel = @"Convert Classic Model";
		private const string convertToDomainModelToolTip = @"Converts an old reverse engineering project to a domain model.";

		private const string optionsMenu = @"&Options...";
		private const string optionsMenuToolTip = @"Configure Telerik Telerik Data Access integration.";
		private const string productInfoMenu = @"Product &Info";
		private const string productInfoMenuToolTip = @"Telerik Data Access Product Information.";

		private const string profilerMenu = @"&Profiler and Tuning Advisor";
		private const string profilerMenuToolTip = @"Starts the Telerik Data Access Profiler as seperate process.";
		
		private const string convertFromLinq2Sql = @"Convert LINQ To SQL Model";
		private const string convertFromLinq2SqlToolTip = @"Converts a model from Linq to Sql to a domain model.";
		private const string convertFromEntityFramework = @"Convert Entity &Framework Model";
		private const string convertFromEntityFrameworkToolTip = @"Converts a model from Entity Framework to a domain model.";

		private const string ShowDynamicDataWizard = @"Dynamic Data Wizard...";
		private const string ShowDynamicDataWizardToolTip = @"Generate Dynamic Data Custom Pages.";

		private const string HelpMenu = @"&Help";
		private const string HelpMenuToolTip = @"Opens the Telerik Data Access documentation.";

		/// <summary>
		/// From here the help captions, and later the connection settings caption, are public, so
		/// code outside this class can refer to the same text; their tooltips stay private.
		/// </summary>
		public const string FrequentlyAskedQuestionsMenu = @"Frequently Asked &Questions";
		private const string FrequentlyAskedQuestionsMenuToolTip = @"Frequently asked questions with Telerik.OpenAccess.";

		public const string GettingStartedMenu = @"&Getting Started";
		private const string GettingStartedMenuToolTip = @"Getting started with Telerik.OpenAccess.";

		public const string TutorialsMenu = @"&Tutorials";
		private const string TutorialsMenuToolTip = @"Tutorials for Telerik.OpenAccess";

		public const string VSIntegrationMenu = @"&Visual Studio Addin";
		private const string VSIntegrationMenuToolTip = @"Telerik.OpenAccess Visual studio integration.";

		public const string ContextAPIMenu = @"&Context API";
		private const string ContextAPIMenuToolTip = @"Working with the Telerik.OpenAccess Context API.";

		public const string FluentAPIMenu = @"&Fluent API";
		private const string FluentAPIMenuToolTip = @"Working with the Telerik.OpenAccess Fluent API.";

		public const string programmersGuideMenu = @"F&ull Developer's Guide";
		private const string programmersGuideMenuToolTip = @"Telerik.OpenAccess Programmers's Guide";

		public const string apiReferenceMenu = @"&API Reference";
		private const string apiReferenceMenuToolTip = @"Telerik.OpenAccess API Reference.";

		public const string VisualToolsMenu = @"&Visual Tools";
		private const string VisualToolsMenuToolTip = @"Working with Telerik.OpenAccess's Visual Tools";

		public const string DownloadSamplesKit = @"&Download Samples Kit";
		private const string DownloadSamplesKitToolTip = @"Download Telerik.OpenAccess Samples Kit";

		public const string RequestAFeature = @"&Request a Feature";
		private const string RequestAFeatureTooltip = @"Request a Feature";
		public const string OQLReferenceMenu = @"&OQL Reference";
		private const string OQLReferenceMenuToolTip = @"Telerik.OpenAccess OQL Reference.";

		/// <summary>
		/// Captions used only by GenerateOldMenus.
		/// </summary>
		private const string enableProjectMenu = @"&Enable Project to use ORM...";
		private const string enableProjectMenuToolTip = @"Enables a Project to use Telerik Data Access.";
		private const string mappingMenu = @"&Forward Mapping (Classes to Tables)...";
		private const string mappingMenuToolTip = @"Open the Class and Field mapping dialog.";
		private const string reverseEngineeringMenu = @"&Reverse Mapping (Tables to Classes)...";
		private const string reverseEngineeringMenuToolTip = @"Reverse Engineer the Database.";
		
		public const string connectionSettingsMenu = @"&Connection Settings...";
		private const string connectionSettingsMenuToolTip = @"Edit connection settings.";
		private const string backendConfigurationMenu = @"&Backend Configuration Settings...";
		private const string backendConfigurationMenuToolTip = @"Edit backend configuration properties.";
		private const string checkSettingsMenu = @"Check &Settings...";
		private const string checkSettingsMenuToolTip = @"Validate Telerik.OpenAccess Settings.";
		private const string updateConfigReferencesMenu = @"&Update Config References";
		private const string updateConfigReferencesMenuToolTip = @"Updates the References in app.config.";

		/// <summary>
		/// Captions for the container entries of the older layout, which hold submenus and have no
		/// handlers of their own.
		/// </summary>
		private const string configurationMenu = @"&Configuration";
		private const string configurationMenuToolTip = @"Configure Telerik Data Access";

		private const string fetchPlanBrowserMenu = @"&FetchPlan Browser...";
		private const string fetchPlanBrowserMenuToolTip = @"Browse FetchPlan and see included FetchGroups.";
		private const string oqlQueryBrowserMenu = @"OQL &Query Browser...";
		private const string oqlQueryBrowserMenuToolTip = @"Browse OQL Queries and see resulting SQL.";
		private const string addDataFormMenu = @"Add &DataForm...";
		private const string addDataFormMenuToolTip = @"Add a new DataForm.";
		private const string addObjectContextProviderMenu = @"Add &Context Provider...";
		private const string addObjectContextProviderMenuToolTip = @"Add an ObjectContextProvider.";
		private const string addHelperMenu = @"&Add";
		private const string addHelperMenuToolTip = @"Add Telerik Data Access helpers";

		private const string databaseCreateMenu = @"&Create Database";
		private const string databaseCreateMenuToolTip = @"Create an Empty Database from a Schema.";
		private const string databaseUpdateMenu = @"&Update Database";
		private const string databaseUpdateMenuToolTip = @"Update a Database After Schema has Changed.";
		private const string databaseOperationMenu = @"&Database Operations";
		private const string databaseOperationMenuToolTip = @"Perform database operations.";

		/// <summary>
		/// Builds the model-based layout and returns its three definitions in one MenuOperations.
		/// Every call creates new entry objects, so two calls give two separate sets.
		/// </summary>
		internal static MenuOperations GenerateDslMenus(OpenAccessAddin80 addin)
		{
			// Each entry pairs a query handler with the exec handler that runs the command, both
			// given as method groups from VSHandler; Tag carries the add-in object passed to this
			// method.
			MenuEntry addDomainModel = new MenuEntry()
			{
				Name = MenuDefs.addDomainModel,
				ToolTip = MenuDefs.addDomainModelToolTip,
				QueryHandler = VSHandler.EnableprojectCQH,
				ExecHandler = VSHandler.AddDomainModelCEH,
				Tag = addin
			};
			// The fluent model and domain service entries share EnableprojectDataServicesCQH as
			// their query handler, while the domain model entry uses EnableprojectCQH.
			MenuEntry addFluentModel = new MenuEntry()
			{
				Name = MenuDefs.addFluentModel,
				ToolTip = MenuDefs.addFluentModelTollTip,
				QueryHandler = VSHandler.EnableprojectDataServicesCQH,
				ExecHandler = VSHandler.AddFluentModelCEH,
				Tag = addin
			};
			MenuEntry addDomainService = new MenuEntry()
			{
				Name = MenuDefs.addDomainService,
				ToolTip = MenuDefs.addDomainServiceToolTip,
				QueryHandler = VSHandler.EnableprojectDataServicesCQH,
				ExecHandler = VSHandler.AddDomainServiceCEH,
				Tag = addin
			};
			// Marked with SeparatorAbove, and its predecessor differs by menu: the profiler entry
			// in the main menu, and the fluent model entry in the two project menus.
			MenuEntry upgradeReferences = new MenuEntry()
			{
				SeparatorAbove = true,
				Name = MenuDefs.upgradeReferences,
				ToolTip = MenuDefs.upgradeReferencesToolTip,
				QueryHandler = VSHandler.SettingValidatorCQH,
				ExecHandler = VSHandler.UpgradeProjectReferences,
				Tag = addin
			};

			// Uses the NoWebSite variant of the project-type query handler, the same one the older
			// layout gives to reverse mapping and the helper commands.
			MenuEntry convertToDomainModel = new MenuEntry()
			{
				Name = MenuDefs.convertToDomainModel,
				ToolTip = MenuDefs.convertToDomainModelToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeNoWebSiteCQH,
				ExecHandler = VSHandler.ConvertToDomainModelCEH,
				Tag = addin
			};

			// The two converters use handler pairs of their own: a CanProjectBeConverted… query
			// method and a matching Convert… exec method.
			MenuEntry convertProjectFromL2SQL = new MenuEntry()
			{
				Name = MenuDefs.convertFromLinq2Sql,
				ToolTip = MenuDefs.convertFromLinq2SqlToolTip,
				QueryHandler = VSHandler.CanProjectBeConvertedFromL2SQL,
				ExecHandler = VSHandler.ConvertProjectFromL2SQL,
				Tag = addin
			};

			MenuEntry convertProjectFromEntityFramework = new MenuEntry()
			{
				Name = MenuDefs.convertFromEntityFramework,
				ToolTip = MenuDefs.convertFromEntityFrameworkToolTip,
				QueryHandler = VSHandler.CanProjectBeConvertedFromEntityFramework,
				ExecHandler = VSHandler.ConvertProjectFromEntityFramework,
				Tag = addin
			};
			// Added to the main menu and the Project menu but not to the Web Project Folder menu.
			MenuEntry dynamicMenu = new MenuEntry()
			{
				Name = MenuDefs.ShowDynamicDataWizard,
				ToolTip = MenuDefs.ShowDynamicDataWizardToolTip,
				QueryHandler = VSHandler.CanDynamicDataWizardBeRun,
				ExecHandler = VSHandler.RunDynamicDataWizard,
				Tag = addin
			};
			// Gated by SolutionExistsCQH rather than a project-type check.
			MenuEntry OptionsMenu = new MenuEntry()
			{
				Name = MenuDefs.optionsMenu,
				ToolTip = MenuDefs.optionsMenuToolTip,
				QueryHandler = VSHandler.SolutionExistsCQH,
				ExecHandler = VSHandler.OptionsCEH,
				Tag = addin
			};

			// This entry and the profiler entry below set only ExecHandler; no QueryHandler is
			// given.
			MenuEntry versionMenu = new MenuEntry()
			{
				Name = MenuDefs.productInfoMenu,
				ToolTip = MenuDefs.productInfoMenuToolTip,
				ExecHandler = VSHandler.VersionInfoCEH,
				Tag = addin
			};

			// Added only to the main menu in this layout, where it sits fourth, after the three
			// add commands.
			MenuEntry profilerMenu = new MenuEntry()
			{
				Name = MenuDefs.profilerMenu,
				ToolTip = MenuDefs.profilerMenuToolTip,
				ExecHandler = VSHandler.ProfilerCEH,
				Tag = addin,
				SeparatorAbove = true
			};



			// Registers three positions in one chain: under MenuBar for each Telerik caption
			// spelling, each with -1 as first argument, and one naming MenuBar and Window with no
			// leading number. The Add calls below read mainMenu.Entry, which depends on
			// AddPosition returning the same definition it was called on.
			MenuDefinition mainMenu = new MenuDefinition();
			mainMenu.
				AddPosition(-1, MenuDefs.visualStudioMainMenu, MenuDefs.telerikMenu).
				AddPosition(-1, MenuDefs.visualStudioMainMenu, MenuDefs.telerikMenuOld).
				AddPosition(MenuDefs.visualStudioMainMenu, "Window").
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			// The order of these calls is the order of the items. Domain service is added before
			// fluent model even though it is declared after it.
			mainMenu.Entry.SubMenus.Add(addDomainModel);
			mainMenu.Entry.SubMenus.Add(addDomainService);
			mainMenu.Entry.SubMenus.Add(addFluentModel);
			mainMenu.Entry.SubMenus.Add(profilerMenu);
			mainMenu.Entry.SubMenus.Add(upgradeReferences);
			mainMenu.Entry.SubMenus.Add(convertToDomainModel);
			mainMenu.Entry.SubMenus.Add(convertProjectFromL2SQL);
			mainMenu.Entry.SubMenus.Add(convertProjectFromEntityFramework);
			mainMenu.Entry.SubMenus.Add(dynamicMenu);
			// Help is built without the two older extras, and product info follows at the end as
			// versionMenu instead.
			mainMenu.Entry.SubMenus.Add(GenerateHelpMenu(addin, false));
			mainMenu.Entry.SubMenus.Add(OptionsMenu);
			mainMenu.Entry.SubMenus.Add(versionMenu);


			// One position with -1 under the Project menu. Its entry list reuses the main-menu
			// instances but leaves out the profiler, help, options and product info.
			MenuDefinition projectMenu = new MenuDefinition();
			projectMenu.
				AddPosition(-1, MenuDefs.visualStudioProjectMenu).
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			projectMenu.Entry.SubMenus.Add(addDomainModel);
			projectMenu.Entry.SubMenus.Add(addDomainService);
			projectMenu.Entry.SubMenus.Add(addFluentModel);
			projectMenu.Entry.SubMenus.Add(upgradeReferences);
			projectMenu.Entry.SubMenus.Add(convertToDomainModel);
			projectMenu.Entry.SubMenus.Add(convertProjectFromL2SQL);
			projectMenu.Entry.SubMenus.Add(convertProjectFromEntityFramework);
			projectMenu.Entry.SubMenus.Add(dynamicMenu);

			// Same list as the Project menu minus the Dynamic Data Wizard entry.
			MenuDefinition webProjectMenu = new MenuDefinition();
			webProjectMenu.
				AddPosition(-1, MenuDefs.visualStudioWebProjectMenu).
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			webProjectMenu.Entry.SubMenus.Add(addDomainModel);
			webProjectMenu.Entry.SubMenus.Add(addDomainService);
			webProjectMenu.Entry.SubMenus.Add(addFluentModel);
			webProjectMenu.Entry.SubMenus.Add(upgradeReferences);
			webProjectMenu.Entry.SubMenus.Add(convertToDomainModel);
			webProjectMenu.Entry.SubMenus.Add(convertProjectFromL2SQL);
			webProjectMenu.Entry.SubMenus.Add(convertProjectFromEntityFramework);



			// All three definitions go into one MenuOperations created from the add-in's
			// AddInInstance, in the order main, project, web project.
			MenuOperations menus = new MenuOperations(addin.AddInInstance);
			menus.Add(mainMenu);
			menus.Add(projectMenu);
			menus.Add(webProjectMenu);
			return menus;
		}

		/// <summary>
		/// Builds the older layout on the same three host positions: project enabling, forward and
		/// reverse mapping, the profiler, nested Configuration, Add and Database Operations
		/// submenus, two browsers, options and the extended help menu.
		/// </summary>
		internal static MenuOperations GenerateOldMenus(OpenAccessAddin80 addin)
		{
			MenuEntry enable = new MenuEntry()
			{
				Name = MenuDefs.enableProjectMenu,
				ToolTip = MenuDefs.enableProjectMenuToolTip,
				QueryHandler = VSHandler.EnableprojectCQH,
				ExecHandler = VSHandler.EnableprojectCEH,
				Tag = addin
			};
			// Forward mapping uses IsSupportedProjectTypeCQH, while reverse mapping below uses the
			// NoWebSite variant.
			MenuEntry mappingEntry = new MenuEntry()
			{
				SeparatorAbove = true,
				Name = MenuDefs.mappingMenu,
				ToolTip = MenuDefs.mappingMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.MetaDataMainMenuCEH,
				Tag = addin
			};
			MenuEntry reverseEngineering = new MenuEntry()
			{
				Name = MenuDefs.reverseEngineeringMenu,
				ToolTip = MenuDefs.reverseEngineeringMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeNoWebSiteCQH,
				ExecHandler = VSHandler.ReverseEngineeringCEH,
				Tag = addin
			};
			MenuEntry connectionSettings = new MenuEntry()
			{
				Name = MenuDefs.connectionSettingsMenu,
				ToolTip = MenuDefs.connectionSettingsMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.EnableprojectCEH,
				Tag = addin
			};
			MenuEntry backendConfiguration = new MenuEntry()
			{
				Name = MenuDefs.backendConfigurationMenu,
				ToolTip = MenuDefs.backendConfigurationMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.BackendConfigurationCEH,
				Tag = addin
			};
			// Shares SettingValidatorCQH with the upgrade-references entry of the model-based
			// layout, and is paired here with SettingValidatorCEH.
			MenuEntry checkSettings = new MenuEntry()
			{
				SeparatorAbove = true,
				Name = MenuDefs.checkSettingsMenu,
				ToolTip = MenuDefs.checkSettingsMenuToolTip,
				QueryHandler = VSHandler.SettingValidatorCQH,
				ExecHandler = VSHandler.SettingValidatorCEH,
				Tag = addin
			};
			MenuEntry updateConfigReferences = new MenuEntry()
			{
				Name = MenuDefs.updateConfigReferencesMenu,
				ToolTip = MenuDefs.updateConfigReferencesMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeNoWebSiteCQH,
				ExecHandler = VSHandler.UpdateConfigReferencesCEH,
				Tag = addin
			};

			// Container entry with no handlers or Tag. Its four children appear in the order of
			// the Add calls below, with a separator above Check Settings.
			MenuEntry configurationMenu = new MenuEntry()
			{
				Name = MenuDefs.configurationMenu,
				ToolTip = MenuDefs.configurationMenuToolTip,
				SeparatorAbove = true
			};
			configurationMenu.SubMenus.Add(connectionSettings);
			configurationMenu.SubMenus.Add(backendConfiguration);
			configurationMenu.SubMenus.Add(checkSettings);
			configurationMenu.SubMenus.Add(updateConfigReferences);

			// Separated from the Configuration container above it; the two browsers share
			// IsSupportedProjectTypeCQH.
			MenuEntry fetchPlanBrowser = new MenuEntry()
			{
				SeparatorAbove = true,
				Name = MenuDefs.fetchPlanBrowserMenu,
				ToolTip = MenuDefs.fetchPlanBrowserMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.FetchPlanBrowserCEH,
				Tag = addin
			};
			MenuEntry oqlQueryBrowser = new MenuEntry()
			{
				Name = MenuDefs.oqlQueryBrowserMenu,
				ToolTip = MenuDefs.oqlQueryBrowserMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.QueryTesterCEH,
				Tag = addin
			};
			MenuEntry addDataFormMenu = new MenuEntry()
			{
				Name = MenuDefs.addDataFormMenu,
				ToolTip = MenuDefs.addDataFormMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeNoWebSiteCQH,
				ExecHandler = VSHandler.AddDataFormCEH,
				Tag = addin
			};
			MenuEntry addObjectContextProviderMenu = new MenuEntry()
			{
				Name = MenuDefs.addObjectContextProviderMenu,
				ToolTip = MenuDefs.addObjectContextProviderMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeNoWebSiteCQH,
				ExecHandler = VSHandler.AddObjectContextProviderCEH,
				Tag = addin
			};
			// Container for the two helper commands. The same two instances are also added
			// directly to the Project menu, and only the context provider to the Web Project
			// Folder menu.
			MenuEntry addHelperMenu = new MenuEntry()
			{
				Name = MenuDefs.addHelperMenu,
				ToolTip = MenuDefs.addHelperMenuToolTip,
			};
			addHelperMenu.SubMenus.Add(addDataFormMenu);
			addHelperMenu.SubMenus.Add(addObjectContextProviderMenu);

			MenuEntry createMenu = new MenuEntry()
			{
				Name = MenuDefs.databaseCreateMenu,
				ToolTip = MenuDefs.databaseCreateMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.DatabaseCreateCEH,
				Tag = addin
			};
			MenuEntry updateMenu = new MenuEntry()
			{
				Name = MenuDefs.databaseUpdateMenu,
				ToolTip = MenuDefs.databaseUpdateMenuToolTip,
				QueryHandler = VSHandler.IsSupportedProjectTypeCQH,
				ExecHandler = VSHandler.DatabaseUpdateCEH,
				Tag = addin
			};
			// Container for create and update, which each have their own exec handler but share
			// IsSupportedProjectTypeCQH.
			MenuEntry databaseOperationMenu = new MenuEntry()
			{
				Name = MenuDefs.databaseOperationMenu,
				ToolTip = MenuDefs.databaseOperationMenuToolTip
			};
			databaseOperationMenu.SubMenus.Add(createMenu);
			databaseOperationMenu.SubMenus.Add(updateMenu);


			MenuEntry Options = new MenuEntry()
			{
				Name = MenuDefs.optionsMenu,
				ToolTip = MenuDefs.optionsMenuToolTip,
				QueryHandler = VSHandler.SolutionExistsCQH,
				ExecHandler = VSHandler.OptionsCEH,
				Tag = addin
			};
			MenuEntry profilerMenu = new MenuEntry()
			{
				Name = MenuDefs.profilerMenu,
				ToolTip = MenuDefs.profilerMenuToolTip,
				ExecHandler = VSHandler.ProfilerCEH,
				Tag = addin,
				SeparatorAbove = true
			};
			// Same three-position chain as the model-based layout, so both layouts attach their
			// root entry at identical places.
			MenuDefinition mainMenu = new MenuDefinition();
			mainMenu.
				AddPosition(-1, MenuDefs.visualStudioMainMenu, MenuDefs.telerikMenu).
				AddPosition(-1, MenuDefs.visualStudioMainMenu, MenuDefs.telerikMenuOld).
				AddPosition(MenuDefs.visualStudioMainMenu, "Window").
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			mainMenu.Entry.SubMenus.Add(enable);
			mainMenu.Entry.SubMenus.Add(mappingEntry);
			mainMenu.Entry.SubMenus.Add(reverseEngineering);
			mainMenu.Entry.SubMenus.Add(profilerMenu);
			mainMenu.Entry.SubMenus.Add(configurationMenu);
			mainMenu.Entry.SubMenus.Add(fetchPlanBrowser);
			mainMenu.Entry.SubMenus.Add(oqlQueryBrowser);
			mainMenu.Entry.SubMenus.Add(addHelperMenu);
			// Order in the main menu is enable, forward mapping, reverse mapping, profiler, the
			// Configuration container, the two browsers, the Add and Database Operations
			// containers, then options and help.
			mainMenu.Entry.SubMenus.Add(databaseOperationMenu);

			mainMenu.Entry.SubMenus.Add(Options);
			// Passing true adds OQL Reference and Product Info to help; this layout has no
			// separate product info entry.
			mainMenu.Entry.SubMenus.Add(GenerateHelpMenu(addin, true));

			MenuDefinition projectMenu = new MenuDefinition();
			projectMenu.
				AddPosition(-1, MenuDefs.visualStudioProjectMenu).
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			// Reuses instances already placed in the main menu or its containers: enable, the two
			// helpers and the update config references entry.
			projectMenu.Entry.SubMenus.Add(enable);
			projectMenu.Entry.SubMenus.Add(addDataFormMenu);
			projectMenu.Entry.SubMenus.Add(addObjectContextProviderMenu);
			projectMenu.Entry.SubMenus.Add(updateConfigReferences);

			MenuDefinition webProjectMenu = new MenuDefinition();
			webProjectMenu.
				AddPosition(-1, MenuDefs.visualStudioWebProjectMenu).
				Entry =
					new MenuEntry()
					{
						Name = MenuDefs.openaccessMenu,
						SeparatorAbove = true,
						ToolTip = MenuDefs.openaccessMenuToolTip
					};
			// Same as the Project menu without Add DataForm.
			webProjectMenu.Entry.SubMenus.Add(enable);
			webProjectMenu.Entry.SubMenus.Add(addObjectContextProviderMenu);
			webProjectMenu.Entry.SubMenus.Add(updateConfigReferences);



			MenuOperations menus = new MenuOperations(addin.AddInInstance);
			menus.Add(mainMenu);
			menus.Add(projectMenu);
			menus.Add(webProjectMenu);
			return menus;
		}

		/// <summary>
		/// Builds a new Help container on each call. It gets ten children, or twelve when
		/// oldHelpMenu is true; every child except Product Info runs VSHandler.HelpCEH with the
		/// add-in as Tag, and the children differ only in caption and tooltip.
		/// </summary>
		private static MenuEntry GenerateHelpMenu(OpenAccessAddin80 addin, bool oldHelpMenu)
		{
			// The container itself has no handlers and carries a separator so it stands apart from
			// the entries before it.
			MenuEntry helpMenu = new MenuEntry()
			{
				SeparatorAbove = true,
				Name = MenuDefs.HelpMenu,
				ToolTip = MenuDefs.HelpMenuToolTip
			};


			// The first four items, from FAQ to the developer's guide, form one group with no
			// separators between them.
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.FrequentlyAskedQuestionsMenu,
				ToolTip = MenuDefs.FrequentlyAskedQuestionsMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.GettingStartedMenu,
				ToolTip = MenuDefs.GettingStartedMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.TutorialsMenu,
				ToolTip = MenuDefs.TutorialsMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.programmersGuideMenu,
				ToolTip = MenuDefs.programmersGuideMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			// SeparatorAbove starts a group of four items, running from Context API to API
			// Reference.
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.ContextAPIMenu,
				ToolTip = MenuDefs.ContextAPIMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin,
				SeparatorAbove = true
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.FluentAPIMenu,
				ToolTip = MenuDefs.FluentAPIMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.VisualToolsMenu,
				ToolTip = MenuDefs.VisualToolsMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.apiReferenceMenu,
				ToolTip = MenuDefs.apiReferenceMenuToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin
			});
			// Download Samples Kit and Request a Feature each carry SeparatorAbove, so each stands
			// in a group of its own.
			helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.DownloadSamplesKit,
				ToolTip = MenuDefs.DownloadSamplesKitToolTip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin,
				SeparatorAbove = true
			});
				helpMenu.SubMenus.Add(new MenuEntry()
			{
				Name = MenuDefs.RequestAFeature,
				ToolTip = MenuDefs.RequestAFeatureTooltip,
				ExecHandler = VSHandler.HelpCEH,
				Tag = addin,
				SeparatorAbove=true
			});
			// Only the older layout asks for these. Product Info here uses VersionInfoCEH, the
			// same exec handler as versionMenu in the model-based layout.
			if (oldHelpMenu)
			{
				helpMenu.SubMenus.Add(new MenuEntry()
				{
					Name = MenuDefs.OQLReferenceMenu,
					ToolTip = MenuDefs.OQLReferenceMenuToolTip,
					ExecHandler = VSHandler.HelpCEH,
					Tag = addin,
					SeparatorAbove= true
				});
				helpMenu.SubMenus.Add(new MenuEntry()
				{
					Name = MenuDefs.productInfoMenu,
					ToolTip = MenuDefs.productInfoMenuToolTip,
					ExecHandler = VSHandler.VersionInfoCEH,
					Tag = addin
				});
			}
			// The caller adds the returned entry as one child of its top-level entry.
			return helpMenu;
		}
	}
}
