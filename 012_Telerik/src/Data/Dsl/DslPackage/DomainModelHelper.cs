/*
 * Holds the static routines that the designer's commands call to run the model wizards and
 * dialogs, to edit tables, and to read or change the diagram selection. The wizard and dialog
 * methods first copy the model settings or open a store transaction. The user's edits reach the
 * live model only when the dialog returns true; otherwise the copy is dropped or the transaction
 * is rolled back. Table editing clones a table and lets the editor change the clone. It then diffs
 * the clone against the original into a change set, trims that change set and applies it to the
 * original container. The selection helpers find the active document frame through the Visual
 * Studio selection service and map the selected shapes to the model elements they present.
 */
namespace Telerik.Data.Dsl.DslPackage {
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Xml;
	using System.Data.SqlClient;
	
	using Telerik.Data.Dsl.Bridge;
	using Telerik.OpenAccess;
	using Telerik.OpenAccess.Metadata;
	using Telerik.OpenAccess.Metadata.Relational;
	using Telerik.OpenAccess.SPI;
	using Telerik.OpenAccess.Data.Common;
	using Telerik.OpenAccess.Common.UI;
	
	using Telerik.VS.Data.Design;
	using Telerik.VS.Data.Design.SchemaExplorer;
	
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using DomainModel = Telerik.Data.Dsl.DomainModel;
	using ConnectionString = Telerik.OpenAccess.Sdk.Design.Wizards.ConnectionString;
	using ColumnTreeNode = Telerik.VS.Data.Design.ColumnTreeNode;
	using ViewTreeNode = Telerik.VS.Data.Design.ViewTreeNode;
	using StoredProcedureTreeNode = Telerik.VS.Data.Design.StoredProcedureTreeNode;
	using ParameterTreeNode = Telerik.VS.Data.Design.ParameterTreeNode;
	using TableTreeNode = Telerik.VS.Data.Design.TableTreeNode;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
		
	using EnvDTE;
		
	using EnvDTE80;
	using Telerik.VS.Data.Design.CommonHelpers;
	
	using TeldaTor.Relational;

	/// <summary>
	/// A helper class with methods which are invoked from the command handlers.
	/// </summary>
	internal class DomainModelHelper {
		/// <summary>
		/// Shorthand that runs the update wizard with no class preselected.
		/// </summary>
		internal static void UpdateFromDatabase(IServiceProvider provider, DomainModel model) {
			UpdateFromDatabase(provider, model, null);
		}

		/// <summary>
		/// Invokes the model update from database wizard.
		/// </summary>
		/// <param name="provider">The service provider.</param>
		/// <param name="model">The Domain Model which is to be updated.</param>
		/// <param name="selectedClass">The selected class for synchronization, if any.</param>
		internal static void UpdateFromDatabase(IServiceProvider provider, DomainModel model, DomainClass selectedClass) {
			DomainModel myModel = model;
			ModelSettings oldModelSettings = myModel.Bridge.ModelSettings;
			// selectedClass may be null. When the bridge gives nothing, or something that is not a
			// persistent type, the cast yields null and the wizard opens with no table
			// preselected.
			MetaPersistentType selectedMetaType = myModel.Bridge.GetMetaTypeForDomainType(selectedClass) as MetaPersistentType;
			MetaTable selectedTable = null;
			if (selectedMetaType != null) {
				selectedTable = selectedMetaType.Table;
			}

		    // The wizard edits a copy of the settings, so cancelling leaves the model's own
		    // settings untouched. The copy is written back only after a confirmed run.
		    ModelSettings actualSettings = new ModelSettings();
			actualSettings.ApplyModelSettings(oldModelSettings);

			try {
				// Get the wizard service.
				IDslEditorService service = DslServiceLocator.Instance.EditorService;
				// With no editor service the method returns silently; nothing has been changed at
				// this point.
				if (service == null)
					return;

				//Store all current diagrams in the current model
				ChangeSetEntry resultEntry = null;
                // Snapshot the diagram list before any change is applied, so that diagrams created
                // by the wizard can be recognised afterwards. ToList materialises it now; a lazy
                // sequence would only be read after the change and would already contain the new
                // diagrams.
                List<EntityDiagramsDiagram> existingDiagrams = myModel.GetDiagrams().ToList();
                var diagramWizardSettings = new WizardSettings { ShowDiagramPerSchemaOption = true };
			    var dialogResult = service.ShowUpdateFromDatabaseWizard(
					myModel.OpenAccessMetadata, 
					actualSettings,
					selectedTable,
					diagramWizardSettings, 
					out resultEntry);
				// dialogResult is a nullable bool, so == true rules out both false and null. A
				// confirmed run with no change set applies nothing, not even the settings.
				if (dialogResult == true && resultEntry != null) {
					// Settings are written back before the change set is applied, so the change
					// set is applied with the updated settings already in place.
					oldModelSettings.ApplyModelSettings(actualSettings);

					myModel.Bridge.ApplyChangeSetEntry(resultEntry, NewItemOptions.Default);

                    var currentModelDiagrams = myModel.GetDiagrams().ToList();

                    // Only a growth in the diagram count triggers layout, and then only diagrams
                    // absent from the snapshot are laid out. For example, with 2 diagrams before
                    // and 3 after, only the new third one gets an automatic layout.
                    if (currentModelDiagrams.Count > existingDiagrams.Count)
                    {
                        foreach (var diagram in currentModelDiagrams)
                        {
                            if (!existingDiagrams.Contains(diagram)) {
                                diagram.AutoLayoutDiagram();
                            }
                        }
                    }
				}
		
			}catch (Exception ex) {
				// Any failure is traced when tracing is on and then reported in an error dialog;
				// the exception is not rethrown to the command handler.
				if (TraceUtils.TraceOn) {
					TraceUtils.TraceMessage(String.Format(CultureInfo.CurrentCulture, "An exception occurred launching the wizard.  Message is {0}.  Stack trace is {1}", ex.Message, ex.StackTrace));
				}
				string messageString = "An unexpected exception has occurred. The exception message is: '{0}'.";
				Telerik.VS.Data.Design.Utils.ShowErrorDialog(String.Format(CultureInfo.CurrentCulture, messageString, ex.Message));
			}
		}

		/// <summary>
		/// Invokes the model settings to database wizard.
		/// </summary>
		/// <param name="provider">The service provider.</param>
		/// <param name="model">The Domain Model for which to update the database.</param>
		internal static void UpdateModelSchema(IServiceProvider provider, DomainModel model) {
			Project project = GetActiveSolutionProject();
			DomainModel myModel = model;
			ModelSettings oldModelSettings = myModel.Bridge.ModelSettings;
			// As in the update wizard, the wizard works on a copy, so the stored settings change
			// only on a confirmed, differing result.
			ModelSettings actualSettings = new ModelSettings();
			actualSettings.ApplyModelSettings(oldModelSettings);
			MetadataWorker worker = myModel.Bridge.Worker;

			try {
				// Get the wizard service.
				IDslEditorService service = DslServiceLocator.Instance.EditorService;
				if (service == null)
					return;

				// Returns before opening the wizard when there is no metadata or not a single
				// persistent type, after telling the user why.
				if(myModel.OpenAccessMetadata == null || myModel.OpenAccessMetadata.PersistentTypes.Count == 0) {
					MessageBox.Show( "You must have at least one persistent type in order to continue." , "No persistent types found" ,MessageBoxButtons.OK , MessageBoxIcon.Error);
					return;
				}

				bool? dialogResult = service.ShowUpdateDatabaseFromModelWizard(myModel.OpenAccessMetadata, actualSettings, worker);
				// The settings are written back only when the user confirmed and the copy really
				// differs from the stored settings. The write runs inside a store transaction, so
				// it is committed as one change.
				if (dialogResult == true && !ModelSettings.AreModelSettingsEqual(oldModelSettings, actualSettings)) {
					using(Transaction transaction = model.Store.TransactionManager.BeginTransaction()) { 
						oldModelSettings.ApplyModelSettings(actualSettings);
						transaction.Commit();
					}
				}
		
			}catch (Exception ex) {
				if (TraceUtils.TraceOn) {
					TraceUtils.TraceMessage(String.Format(CultureInfo.CurrentCulture, "An exception occurred launching the wizard.  Message is {0}.  Stack trace is {1}", ex.Message, ex.StackTrace));
				}
				string messageString = "An unexpected exception has occurred. The exception message is: '{0}'.";
				Telerik.VS.Data.Design.Utils.ShowErrorDialog(String.Format(CultureInfo.CurrentCulture, messageString, ex.Message));
			}
		}

		/// <summary>
		/// Runs the batch operation dialog inside one store transaction that covers everything the
		/// dialog does to the metadata. Confirming commits it, recomputes the default-mapped tables
		/// and refreshes the explorers; any other result rolls everything back. runValidationAction
		/// is the caller's validation, which is wrapped below together with an optional
		/// default-mapping recalculation.
		/// </summary>
		internal static void ShowBatchOperationDialog(DomainModel model, IList<MetaItem> items, Func<MetadataContainer, IValidationResult> runValidationAction) {
			if (model == null || model.Bridge == null)
				return;

			DslBridge bridge = model.Bridge;
			// Unlike the wizard methods, this one resolves the editor service through the bridge's
			// own locator.
			IDslEditorService service = bridge.DslServiceLocator.GetService<IDslEditorService>();
			if (service == null)
				return;

			// Dirty tracking may not reflect the in-memory state for the metadata so we need to open
			// a transaction.
			using(Transaction transaction = model.Store.TransactionManager.BeginTransaction()) {
				MetadataContainer metadataContainer = model.OpenAccessMetadata;
				BackendConfiguration backendConfiguration = model.Settings.BackendConfigurationSettings.BackendConfiguration;
				IBatchOperationProvider batchOperationProvider = bridge.BatchOperationProvider;
				IDefaultSchemaMapper mapper = MappingHandler.GetDefaultSchemaMapper(bridge.MetaModel.BackendType);
				// SQL type names come from the default schema mapper of the model's backend. They
				// are sorted and stored in the provider's data container for the dialog to offer.
				var types = (from p in mapper.GetSqlTypes()
							 select p).ToList();
				types.Sort();
				batchOperationProvider.DataContainer.SetData(ValidationDataKeys.SqlTypes, types);
				List<Type> primitiveTypes = bridge.GetSupportedPrimitiveTypes();
				batchOperationProvider.DataContainer.SetData(ValidationDataKeys.ClrTypes, primitiveTypes);
				// Fallback project language identifier, used when the bridge has no naming
				// settings; otherwise the model's own setting replaces it.
				string projectLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
				if (bridge.ModelSettings != null && bridge.ModelSettings.NamingSettings != null) {
					projectLanguage = bridge.ModelSettings.NamingSettings.ProjectLanguage;
				}
				var filename = model.ModelFileFullName;
				
				batchOperationProvider.DataContainer.SetData(ValidationDataKeys.ProjectLanguage, projectLanguage);
				// The closure captures the backend configuration, the caller's validation and the
				// model file name. The dialog then only supplies the metadata and whether to
				// recalculate the default mapping first.
				Func<MetadataContainer, bool, IValidationResult> validationAction = (MetadataContainer metadata, bool recalculateDefaultMapping) =>
					{
						return RecalculateDefaultMappingAndRunValidation(metadata, backendConfiguration, recalculateDefaultMapping, runValidationAction, filename);
					};
				bool? dialogResult = service.ShowBatchOperationDialog(metadataContainer, backendConfiguration, batchOperationProvider, items, validationAction);
				if (dialogResult == true) {
					transaction.Commit();
					// Recalculation runs after the commit and uses the bridge's worker, so the
					// recomputed tables go into the live model rather than into a temporary copy.
					RecalculateDefaultMappedTables(metadataContainer, backendConfiguration, bridge.Worker, filename);
					RefreshSchemaExplorer();
				}
				else {
					transaction.Rollback();
				}
			}
		}

		/// <summary>
		/// Returns null when no validation action is given, and in that case it also skips the
		/// recalculation. Otherwise it may first recompute the default-mapped tables through a
		/// fresh worker bound to the given metadata, then returns the caller's validation result.
		/// </summary>
		private static IValidationResult RecalculateDefaultMappingAndRunValidation(MetadataContainer metadata, BackendConfiguration configuration, bool recalculateDefaultMapping, Func<MetadataContainer, IValidationResult> runValidationAction, string filename) {
			if (runValidationAction == null)
				return null;

			if (recalculateDefaultMapping) {
				MetadataWorker worker = MetadataWorker.With(metadata);
				RecalculateDefaultMappedTables(metadata, configuration, worker, filename);
			}

			return runValidationAction(metadata);			
		}

		/// <summary>
		/// Regenerates the tables of persistent types whose table is flagged UseDefaultMapping. It
		/// works on a clone: the flagged tables are removed from the clone, and default mapping is
		/// computed from what remains. Then, for each flagged type in the original container, its
		/// table is swapped for the recalculated one through the given worker.
		/// </summary>
		private static void RecalculateDefaultMappedTables(MetadataContainer originalContainer, BackendConfiguration configuration, MetadataWorker worker, string filename) {
			// Any missing input makes the whole method a no-op.
			if (originalContainer == null || configuration == null || worker == null)
				return;
			
			MetadataContainer workingContainer = MetadataWorker.CloneMetadataContainer(originalContainer);
			// Materialised first, so the removal loop below does not enumerate the same collection
			// it removes from.
			IList<MetaTable> defaultMappedTables = workingContainer.Tables.Where((t) => t.UseDefaultMapping).ToList();
			// With no default-mapped tables there is nothing to regenerate, and the costly mapping
			// pass is skipped.
			if (defaultMappedTables.Count == 0)
				return;

			MetadataWorker workingContainerWorker = MetadataWorker.With(workingContainer);
			foreach(MetaTable table in defaultMappedTables) {
				// Only the clone loses these tables; the original container stays unchanged until
				// the swap below.
				workingContainerWorker.RemoveTable(table);
			}

			DefaultMappingSettings settings = DefaultMappingSettings.GetDefaultMappingSettings(workingContainer, configuration, false, filename);
			MetadataContainer recalculatedContainer = DefaultMappingHelper.GetDefaultMappedContainer(settings);
			if (recalculatedContainer == null)
				return;

			foreach(MetaPersistentType type in originalContainer.PersistentTypes) {
				// Types are matched to the recalculated container by full name. A type with no
				// recalculated counterpart, or whose counterpart has no table, keeps its current
				// table.
				if (type.Table != null && type.Table.UseDefaultMapping) {
					MetaPersistentType recalculatedMetaType = MetadataWorker.FindMetaPersistentTypeByFullName(recalculatedContainer, type.FullName);
					if (recalculatedMetaType == null || recalculatedMetaType.Table == null)
						continue;

					// The old table is removed before the new one is added. The new table is
					// flagged UseDefaultMapping again, so the next recalculation picks it up as
					// well.
					worker.RemoveTable(type.Table);

					MetaTable defaultTable = recalculatedMetaType.Table;
					defaultTable.UseDefaultMapping = true;
					worker.AddTable(defaultTable);
					// After the table swap, the type's own values are filled from the recalculated
					// container.
					DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(type, recalculatedContainer);
				}
			}
		}

		/// <summary>
		/// Refreshes the schema explorer
		/// </summary>
		internal static void RefreshSchemaExplorer() {
			// Nothing happens when the registered package is not the entity diagrams package. Each
			// tool window is refreshed only if it has been created.
			EntityDiagramsPackage package = ServiceLocator.GetService<Package>() as EntityDiagramsPackage;
			if (package != null) {
				if (package.ModelSchemaExplorerToolWindow != null) {
					package.ModelSchemaExplorerToolWindow.RefreshTreeView();
				}
				if (package.ModelObjectExplorerToolWindow != null) {
					package.ModelObjectExplorerToolWindow.RefreshTreeView(true);					
				}
			}
		}

		/// <summary>
		/// Gets the project from the active solution.
		/// </summary>
		/// <returns>The project from the active solution.</returns>
		internal static Project GetActiveSolutionProject() {
			DTE dte = ServiceLocator.DTEObject;
			Project project = Telerik.OpenAccess.Common.UI.Utils.GetSelectedProject((EnvDTE._DTE)dte);
			// With no selected project, it falls back to the first project of the solution; the
			// DTE Projects collection is indexed from 1.
			if (project == null) {
				// Get the first project in the solution.
				project = dte.Solution.Projects.Item(1);
			}
			return project;
		}

		/// <summary>
		/// Gets the project of the active document.
		/// </summary>
		/// <returns>The project from the active document.</returns>
		internal static Project GetActiveDocumentProject() {
			DTE dte = ServiceLocator.DTEObject;
			Project project = DteHelper2.GetActiveDocumentProject(dte);
			return project;
		}

		/// <summary>
		/// Finds a PresentationElement which presents the specified ModelElement.
		/// </summary>
		/// <param name="docData">The document on which to look for the diagram which presents the ModelElement.</param>
		/// <param name="type">The type to find presentation for.</param>
		internal static void SelectItemInDiagram(EntityDiagramsDocData docData, ModelElement type) {
			SelectItemInDiagram(docData, type, null);
		}

		/// <summary>
		/// Finds a PresentationElement which presents the specified ModelElement.
		/// </summary>
		/// <param name="docData">The document on which to look for the diagram which presents the ModelElement.</param>
		/// <param name="type">The type to find presentation for.</param>
		/// <param name="targetDiagram">The diagram which presents the ModelElement, if any.</param>
		internal static void SelectItemInDiagram(EntityDiagramsDocData docData, ModelElement type, EntityDiagramsDiagram targetDiagram) {
			// Walks from the given element up through the elements that embed it until one of
			// their shapes is selected. For each element, shapes on the target diagram are tried
			// before shapes on other diagrams. Each candidate's diagram is opened as a logical
			// view before selection is attempted. For example, an element with no shape of its own
			// is found through the shape of its embedding parent.
			if (docData == null)
				return;

			// Without an explicit diagram, the active one is preferred.
			if (targetDiagram == null) {
				targetDiagram = docData.GetActiveDiagram();
			}
			bool found = false;
			ModelElement currentElement;
            // The loop ends on the first successful selection, or when an element has no embedding
            // parent.
            for (currentElement = type; currentElement != null && !found; currentElement = GetEmbeddingElement(currentElement)) {
				IEnumerable<ShapeElement> presentations = PresentationViewsSubject.GetPresentation(currentElement).OfType<ShapeElement>();
				List<ShapeElement> elementsPresentations = new List<ShapeElement>();
				// The two ranges are added in order, so shapes on the target diagram come first in
				// the list.
				elementsPresentations.AddRange(presentations.Where(e => e.Diagram == targetDiagram));
				elementsPresentations.AddRange(presentations.Where(e => e.Diagram != targetDiagram));
				foreach (ShapeElement presentation in elementsPresentations) {
					docData.OpenView(Constants.LogicalViewGuid, presentation.Diagram.Id.ToString());
					if (presentation != null) {
						found = TrySelectDiagramItem(presentation);
					}
					if (found) {
						break;
					}
				}
			}  
		}

		/// <summary>
		/// Returns the first element that embeds the given one through any of its embedded-by
		/// roles, or null for a root element, which ends the walk in SelectItemInDiagram.
		/// </summary>
		private static ModelElement GetEmbeddingElement(ModelElement element) {
			foreach (DomainRoleInfo role in element.GetDomainClass().AllEmbeddedByDomainRoles) {
				ModelElement modelElement = role.OppositeDomainRole.GetLinkedElement(element);
				if (modelElement != null)
					return modelElement;
			}
			return null;
		}

		/// <summary>
		/// Selection is done by navigating a model element locator to the shape; the result reports
		/// whether that navigation succeeded.
		/// </summary>
		private static bool TrySelectDiagramItem(ShapeElement shape) {
			bool result;
			ModelElementLocator modelElementLocator = new ModelElementLocator(ServiceLocator.ServiceProvider);
			result = modelElementLocator.NavigateTo(Guid.Empty, shape);
			return result;
		}

		/// <summary>
		/// Hands the model and the editor service to the settings editor; a null model or a missing
		/// service makes it do nothing.
		/// </summary>
		internal static void OnModelSettingsAction(IServiceProvider provider, DomainModel model) {
			if (model == null)
				return;

			IDslEditorService service = DslServiceLocator.Instance.EditorService;
			if (service == null)
				return;

			Editors.DomainModelSettingsEditor.OnModelSettingsAction(model, service);
		}

		/// <summary>
		/// Serialises the settings as indented XML with no XML declaration and returns the text
		/// gathered in the string builder.
		/// </summary>
		private static string GetModelSettingsAsString(ModelSettings settings) {
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = true;
			xmlSettings.OmitXmlDeclaration = true;
			XmlWriter writer = XmlWriter.Create(sb, xmlSettings);
			ModelSettingsSerializer.Serialize(settings, writer);
			return sb.ToString();
		}

		
		/// <summary>
		/// Applies the namespace from the MetaStructure to the model's classes.
		/// </summary>
		/// <param name="actualModel">The model.</param>
		/// <param name="metadataContainer">The metadata container.</param>
		private static void ApplyNamespaceToMetaClasses(DomainModel actualModel, MetadataContainer metadataContainer) {
			DomainClass domainClass = null;
			foreach (MetaPersistentType type in metadataContainer.PersistentTypes) {
				domainClass = actualModel.Bridge.GetClassForPersistentType(type);
				if (domainClass != null && domainClass.Namespace != type.Namespace) {
					domainClass.Namespace = type.Namespace;
				}
			}
		}

		/// <summary>
		/// Picks an available/unavailable pair of image indexes by node type, with a separate pair
		/// for primary-key columns. Nodes of any other type keep their images.
		/// </summary>
		internal static void SetImagesForTreeNode(TreeNode node, bool isAvailable) {
			if (node is TableTreeNode) {
				SetImageToNode(isAvailable, 10, 44, node);
			}
			else if (node is ViewTreeNode) {
				SetImageToNode(isAvailable, 42, 45, node);
			}
			else if (node is ColumnTreeNode) {
				MetaColumn column = (node as ColumnTreeNode).Column;
				if(column.IsPrimaryKey) {
					SetImageToNode(isAvailable, 49, 43, node);
				}
				else {
					SetImageToNode(isAvailable, 9, 43, node);
				}
			}
			else if (node is StoredProcedureTreeNode) {
				SetImageToNode(isAvailable, 36, 35, node);
			}
			else if (node is ParameterTreeNode) {
				SetImageToNode(isAvailable, 15, 35, node);
			}
		}

		/// <summary>
		/// Both indexes get the same value, so a node shows the same icon whether or not it is
		/// selected.
		/// </summary>
		internal static void SetImageToNode(bool isAvailable, int availableIconNumber, int unavailableIconNumber, TreeNode node) {
			if (isAvailable) {
				node.ImageIndex = availableIconNumber;
				node.SelectedImageIndex = availableIconNumber;
			}
			else {
				node.ImageIndex = unavailableIconNumber;
				node.SelectedImageIndex = unavailableIconNumber;
			}
		}

		/// <summary>
		/// Looks up the SQL type name for an ADO type code in the container's default ADO map,
		/// filling the defaults first when the map is missing or empty. A null code is compared as
		/// 0. The first matching entry wins, and null is returned when none matches.
		/// </summary>
		internal static string GetSqlType(MetadataContainer container, int? adoType) {
			if (container.DefaultMapping.Default.AdoMap == null || container.DefaultMapping.Default.AdoMap.Count == 0) {
				FillDefaults(container);
			}
			IList<DefaultTypeMapping> defaultMap = container.DefaultMapping.Default.AdoMap;
			foreach (DefaultTypeMapping map in defaultMap) {
				if ((int)map.AdoType == (adoType ?? 0))
					return map.SqlType;
			}
			return null;
		}

        internal static void FillDefaults(MetadataContainer container)
        {
            // The mapper is chosen by the container's backend type, so the defaults filled in
            // match that backend.
            Backend configuration = container.BackendType;
            IDefaultSchemaMapper mapResolver = MappingHandler.GetDefaultSchemaMapper(configuration);
            mapResolver.FillDefaults(container);
        }

		internal static float ZoomDiagramIn(Diagram diagram) {
			diagram.ActiveDiagramView.DiagramClientView.ZoomIn();
			// The view's zoom factor is returned as a percentage; a factor of 1.25 after zooming
			// gives 125.
			float value = diagram.ActiveDiagramView.DiagramClientView.ZoomFactor * 100;
			return value;
		}

		internal static float ZoomDiagramOut(Diagram diagram) {
			diagram.ActiveDiagramView.DiagramClientView.ZoomOut();
			float value = diagram.ActiveDiagramView.DiagramClientView.ZoomFactor * 100;
			return value;
		}

		/// <summary>
		/// Opens the table editor on a clone of the table, so cancelling leaves the original
		/// untouched. On OK, and only when a bridge is given, the clone's changes are diffed back
		/// into the original container inside a store transaction. The return value reports only
		/// whether OK was pressed.
		/// </summary>
		internal static bool InvokeTableEditor(MetaTable originalTable, MetaColumn column, bool addNewColumn, MetadataContainer originalContainer, DslBridge bridge) {
			MetaTable workingTable = GetWorkingTable(originalTable, originalContainer);
			// Cloning failed and the error was already shown, so the editor is not opened.
			if (workingTable == null)
				return false;

			TableEditorController editor = new TableEditorController(workingTable, originalContainer);
			if (column != null) {
				editor.SelectedColumn = column;
			}

			if (addNewColumn) {
				TableEditor control = editor.View;
				EventHandler shownHandler = null;
				// The handler is declared as null first so the lambda can refer to itself, and it
				// unsubscribes on first use. The new column is therefore inserted only on the
				// first Shown, when the editor is already visible and can take focus.
				shownHandler = (object s, EventArgs args) => {
					control.Shown -= shownHandler;
					editor.InsertAndFocusNewColumn();
				};
				control.Shown += shownHandler;
			}
            if (DialogResult.OK == editor.View.ShowDialog()) {
				if (bridge != null) {
					using(Transaction transaction = bridge.DslModel.Store.TransactionManager.BeginTransaction()) {
						ApplyChangesToTable(workingTable, originalTable, originalContainer, editor.RenamedColumnsMap);
						transaction.Commit();
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// An ArgumentException from cloning is shown to the user and yields null; other exceptions
		/// propagate to the caller.
		/// </summary>
		internal static MetaTable GetWorkingTable(MetaTable originalTable, MetadataContainer originalContainer) {
			MetaTable workingTable = null;
			try {
				workingTable = MetadataWorker.CloneMetaTable(originalTable, originalContainer);
			} catch (ArgumentException ex) {
				ShowErrorMessage(ex);
			}
			return workingTable;
		}

		/// <summary>
		/// Builds a container holding only this one table or view plus all of the original's
		/// user-defined types. A diff between two such containers then covers just that object. A
		/// view goes into Views, anything else into Tables.
		/// </summary>
		internal static MetadataContainer GetMetadataContainerWithTableOrView(MetaTable metaTable, MetadataContainer originalContainer) {
			MetadataContainer container = new MetadataContainer();
			MetaView metaView = metaTable as MetaView;
			if (metaView != null) {
				container.Views.Add(metaView);
			}
			else {
				container.Tables.Add(metaTable);
			}
			container.UserDefinedTypes.AddRange(originalContainer.UserDefinedTypes);
			return container;
		}

		/// <summary>
		/// Diffs the one-object containers for the original and edited table, trims the resulting
		/// change set, then applies it to the full original container and updates its schemas
		/// collection. Renames are turned from delete-and-add pairs into updates, using the
		/// editor's map of old to new column names.
		/// </summary>
		internal static void ApplyChangesToTable(MetaTable workingTable, MetaTable originalTable, MetadataContainer originalContainer, Dictionary<string, string> renamedColumnsMap) {
			ChangeSetWorker changeSetWorker = new ChangeSetWorker();
			MetadataContainer originalContainerWithTableOrView = GetMetadataContainerWithTableOrView(originalTable, originalContainer);
			MetadataContainer workingContainerWithTableOrView = GetMetadataContainerWithTableOrView(workingTable, originalContainer);
			ChangeSetEntry entry = changeSetWorker.Create(originalContainerWithTableOrView, workingContainerWithTableOrView);
			ChangeSetEntry tableOrViewEntry = entry.ChildrenChanges.FirstOrDefault(x => x.Attribute.Key == MetadataConstants.MetaTable || x.Attribute.Key == MetadataConstants.MetaView);
			if (tableOrViewEntry != null) {
				// When the object's entry has exactly two child changes, one Deleted and one
				// Added, they are collapsed into a single Updated change that points at the added
				// item, and the added entry is dropped.
				if (tableOrViewEntry.ChildrenChanges.Count == 2) {
					ChangeSetEntry deletedChildEntry = tableOrViewEntry.ChildrenChanges.FirstOrDefault(x => x.ChangeType == ChangeType.Deleted);
					ChangeSetEntry addedChildEntry = tableOrViewEntry.ChildrenChanges.FirstOrDefault(x => x.ChangeType == ChangeType.Added);
					if (deletedChildEntry != null && addedChildEntry != null) {
						deletedChildEntry.ChangeOperation(ChangeType.Updated, addedChildEntry.ToItem);
						tableOrViewEntry.ChildrenChanges.Remove(addedChildEntry);
					}
				}
				foreach (ChangeSetEntry columnsListEntry in tableOrViewEntry.ChildrenChanges) {
					// Iterates over a copy because entries are removed from this same child list
					// inside the loop.
					foreach (ChangeSetEntry columnEntry in new List<ChangeSetEntry>(columnsListEntry.ChildrenChanges)) {
						// Changes to column name and visible name are dropped from each child list
						// before the change set is applied.
						if (columnEntry.Attribute.Key == MetadataConstants.ColumnName ||
							columnEntry.Attribute.Key == MetadataConstants.ColumnVisibleName)
						{
							columnsListEntry.ChildrenChanges.Remove(columnEntry);
						}
					}
					// Inside the user-defined-type entry, details whose other attribute is a UDT
					// property type or complex property type are removed. Then deletions and
					// additions caused by column renames are merged.
					ChangeSetEntry columnUDTEntry = columnsListEntry.ChildrenChanges.FirstOrDefault(x => x.Attribute.Key == MetadataConstants.ColumnUDT);
					if (columnUDTEntry != null) {
						// Flattened into entry/detail pairs and materialised with ToList, so
						// removing a detail from its entry's Changes does not disturb the
						// enumeration.
						foreach (var changeSetGroup in columnUDTEntry.ChildrenChanges.SelectMany(x => x.Changes, (x, y) => new {ChangeSetEnty = x, ChangeSetDetail = y}).ToList()) {
							if (changeSetGroup.ChangeSetDetail != null && changeSetGroup.ChangeSetDetail.OtherAttribute != null) {
								if ((MetadataConstants)changeSetGroup.ChangeSetDetail.OtherAttribute.Key == MetadataConstants.ColumnUDTPropertyType ||
									(MetadataConstants)changeSetGroup.ChangeSetDetail.OtherAttribute.Key == MetadataConstants.ColumnUDTComplexPropertyType)
								{
									changeSetGroup.ChangeSetEnty.Changes.Remove(changeSetGroup.ChangeSetDetail);
								}
							}
						}
						MergeChangeSetEntriesForRenamedColumns(columnUDTEntry, renamedColumnsMap);
					}
				}
			}
			// An ArgumentException while applying is shown to the user; the schemas collection is
			// updated afterwards either way.
			try {
				changeSetWorker.Apply(entry, originalContainer);
			} catch (ArgumentException ex) {
				ShowErrorMessage(ex);
			}
			MetadataWorker.UpdateSchemasCollection(originalContainer);
		}

		/// <summary>
		/// For each Deleted child whose old name is a key in the map, finds the Added child named
		/// by the mapped value and turns the deletion into an update to that item. For example,
		/// with the map {"A":"B"}, Deleted A and Added B become one Updated A→B. Unmatched entries
		/// stay as they are, and a null map changes nothing.
		/// </summary>
		internal static void MergeChangeSetEntriesForRenamedColumns(ChangeSetEntry rootEntry, Dictionary<string, string> renamedColumnsMap) {
			if (renamedColumnsMap == null) {
				return;
			}
			List<ChangeSetEntry> toBeRemovedFromParent = new List<ChangeSetEntry>();
			foreach (ChangeSetEntry columnDeleteEntry in rootEntry.ChildrenChanges) {
				if (columnDeleteEntry.ChangeType == ChangeType.Deleted && columnDeleteEntry.FromItem != null && renamedColumnsMap.ContainsKey(columnDeleteEntry.FromItem.Name)) {
					string newColumnName = renamedColumnsMap[columnDeleteEntry.FromItem.Name];
					foreach (ChangeSetEntry columnAddEntry in rootEntry.ChildrenChanges) {
						if (columnAddEntry.ChangeType == ChangeType.Added && columnAddEntry.ToItem != null &&
							columnAddEntry.ToItem.Name == newColumnName)
						{
							columnDeleteEntry.ChangeOperation(ChangeType.Updated, columnAddEntry.ToItem);
							toBeRemovedFromParent.Add(columnAddEntry);
							// Only the first matching addition is paired with a deletion.
							break;
						}
					}
				}
			}

			// Consumed additions are removed only after the enumeration, since removing them from
			// ChildrenChanges during the loop would change the list being iterated.
			foreach (ChangeSetEntry entryToBeRemoved in toBeRemovedFromParent) {
				rootEntry.ChildrenChanges.Remove(entryToBeRemoved);
			}
		}

		private static void ShowErrorMessage(Exception ex) {
			ShowErrorMessage(ex.Message);
		}

		private static void ShowErrorMessage(string message) {
			// Messages without a caption get a fixed generic caption; all overloads end in one
			// error message box.
			ShowErrorMessage(message, "An error has occurred");
		}

		internal static void ShowErrorMessage(string message, string caption) {
			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static bool IsDiagramSelected(IServiceProvider provider) {
			SingleDiagramDocView diagramView = GetDiagramDocView(provider);
			// True only when exactly one component is selected and that component is the diagram
			// itself rather than a shape on it.
			if (diagramView != null && diagramView.SelectionCount == 1) {
				foreach (object component in diagramView.GetSelectedComponents()) {
					return component is Diagram;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the selected element.
		/// </summary>
		/// <typeparam name="TElement">The type of the element to find.</typeparam>
		/// <param name="provider">The provider.</param>
		/// <returns>The selected element or null.</returns>
		public static TElement GetSelectedElementOfType<TElement>(IServiceProvider provider) where TElement : class {
			// Yields null when nothing single is selected or the selected element is not a
			// TElement.
			ModelElement element = GetSelectedElement(provider);
			if (element is TElement) {
				return element as TElement;
			}
			return null;
		}

		/// <summary>
		/// Gets the selected element.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <returns>A selected model element or null.</returns>
		public static ModelElement GetSelectedElement(IServiceProvider provider) {
			ModelingDocView docView = GetModelingDocView(provider);
			// Only a single selection counts. A shape is mapped to the element it presents, a
			// model element is returned as is, and any other component yields null.
			if (docView != null && docView.SelectionCount == 1) {
				foreach (object component in docView.GetSelectedComponents()) {
					ShapeElement shape = component as ShapeElement;
					ModelElement modelElement = component as ModelElement;
					if (shape != null) {
						return shape.ModelElement;
					}
					else if (modelElement != null) {
						return modelElement;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the selected shape.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <returns>A selected shape or null.</returns>
		public static ShapeElement GetSelectedShape(IServiceProvider provider) {
			// Unlike GetSelectedElement, this reads only diagram doc views and returns the shape
			// itself, not its model element.
			if (provider == null) {
				throw new ArgumentNullException("provider");
			}
			SingleDiagramDocView diagramView = GetDiagramDocView(provider);
			if (diagramView != null && diagramView.SelectionCount == 1) {
				foreach (object component in diagramView.GetSelectedComponents()) {
					ShapeElement shape = component as ShapeElement;
					if (shape != null) {
						return shape;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the selected elements.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <returns>A list of model elements.</returns>
		public static IList<object> GetSelectedElements(IServiceProvider provider) {
			ModelingDocView docView = GetModelingDocView(provider);
			// Returns null when nothing is selected, not an empty list. Components that are
			// neither shapes nor model elements are skipped, so the list can be shorter than
			// SelectionCount.
			if (docView != null && docView.SelectionCount > 0) {
				IList<object> selectedElements = new List<object>(docView.SelectionCount);
				foreach (object component in docView.GetSelectedComponents()) {
					ShapeElement shape = component as ShapeElement;
					ModelElement modelElement = component as ModelElement;
					if (shape != null) {
						selectedElements.Add(shape.ModelElement);
					}
					else if (modelElement != null) {
						selectedElements.Add(modelElement);
					}
				}
				return selectedElements;
			}
			return null;
		}

		/// <summary>
		/// Gets the element.
		/// </summary>
		/// <typeparam name="T">The type of the element to find.</typeparam>
		/// <param name="store">The store.</param>
		/// <returns>An object of the specified type from the store.</returns>
		public static T GetElement<T>(Store store) where T : ModelElement {
			T element;
			element = null;
			// Returns the first element of type T in the directory's enumeration order, or null
			// when the store has none.
			foreach (ModelElement modelElement in store.ElementDirectory.AllElements) {
				if (modelElement is T) {
					element = (T) modelElement;
					break;
				}
			}
			return element;
		}

		/// <summary>
		/// Gets the element.
		/// </summary>
		/// <typeparam name="T">The type of the element to find.</typeparam>
		/// <param name="store">The store.</param>
		/// <param name="elementId">The element id to find.</param>
		/// <returns>An object of the specified type from the store.</returns>
		public static T GetElement<T>(Store store, Guid elementId) where T : ModelElement {
			// A found element of a type other than T makes this direct cast throw instead of
			// returning null.
			return (T) store.ElementDirectory.GetElement(elementId);
		}

		public static void DeleteElementsFromDiagram<TElement>(EntityDiagramsDiagram diagram) where TElement : PresentationElement {
			// Deletes the model element behind each TElement presentation in the diagram's
			// partition, but only when this is its sole presentation. Elements that are still
			// shown elsewhere are kept.
			ReadOnlyCollection<TElement> relationshipPresentations = diagram.Partition.ElementDirectory.FindElements<TElement>();
			foreach (TElement tElement in relationshipPresentations) {
				if (tElement.ModelElement != null && PresentationViewsSubject.GetPresentation(tElement.ModelElement).Count <= 1) {
					tElement.ModelElement.Delete();
				}
			}
		} 

		/// <summary>
		/// Returns the model element of a target object.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <returns>The target's model element or null.</returns>
		public static ModelElement GetModelElement(Object target) {
			ModelElement element = null;
			// PresentationElement derives from ModelElement, so it is tested first; otherwise a
			// shape would be returned itself instead of the element it presents. A presentation
			// without a subject gives null.
			PresentationElement pe = target as PresentationElement;
			if (pe != null) {
				if (pe.Subject != null) {
					element = pe.Subject;
				}
			} else {
				element = target as ModelElement;
			}
			return element;
		}

		/// <summary>
		/// Gets a requested view from the window frame.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <param name="propertyId">The property id which specifies which window is requested.</param>
		/// <returns>A ModelingDocView or null.</returns>
		private static ModelingDocView GetWindowFrameProperty(IServiceProvider provider, __VSFPROPID propertyId) {
			// Reads the current document frame from the selection monitor and returns the
			// requested frame property as a ModelingDocView. It returns null when the service is
			// missing, no document frame is current, or the view is of another type.
			IVsMonitorSelection monitorSelection = (IVsMonitorSelection) provider.GetService(typeof (IVsMonitorSelection));
			if (monitorSelection != null) {
				object frameObj;
				monitorSelection.GetCurrentElementValue((uint) VSConstants.VSSELELEMID.SEID_DocumentFrame, out frameObj);
				IVsWindowFrame frame = frameObj as IVsWindowFrame;
				if (frame != null) {
					object viewObj;
					frame.GetProperty((int) propertyId, out viewObj);
					return viewObj as ModelingDocView;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the modeling DocView from the provider.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <returns>A ModelingDocView or null.</returns>
		public static ModelingDocView GetModelingDocView(IServiceProvider provider) {
			if (provider == null) {
				throw new ArgumentNullException("provider");
			}
			return GetWindowFrameProperty(provider, __VSFPROPID.VSFPROPID_DocView);
		}

		/// <summary>
		/// Gets the DiagramDocView from the provider.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <returns>A SingleDiagramDocView or null.</returns>
		public static SingleDiagramDocView GetDiagramDocView(IServiceProvider provider) {
			// Narrows the doc view further to a single-diagram view, so other modeling views give
			// null.
			return GetWindowFrameProperty(provider, __VSFPROPID.VSFPROPID_DocView) as SingleDiagramDocView;
		}

        public static EntityDiagramsDocData GetEntityDiagramsDocData(IServiceProvider serviceProvider) {
            var modelingDocView = DomainModelHelper.GetModelingDocView(serviceProvider);
            if (modelingDocView != null) {
                // Null when there is no modeling doc view or its document data is not entity
                // diagram data.
                return modelingDocView.DocData as EntityDiagramsDocData;
            }
            return null;
        }

		/// <summary>
		/// Reloads the project's config connection strings, looks up the one named in the settings
		/// and copies its text into the settings. The connection is valid only when its design-time
		/// provider name matches the backend's provider name, ignoring case. A mismatch clears the
		/// stored string and returns false. No manager, no matching string, or any exception also
		/// gives false.
		/// </summary>
		internal static bool ValidateConnectionSettings(ModelSettings modelSettings, Project project, IConnectionManager connectionManager) {
			string connectString = modelSettings.AppConfigConnectionString;
			if (connectionManager != null) {
				string connPropertyName = modelSettings.AppConfigConnectionPropertyName;
				try {
					// Iterate over config file connection strings.
					connectionManager.ExtractConnStringsIntoHash(project, false);
					ConnectionString connectionString = Telerik.VS.Data.Design.Utils.GetConnectionStringObject(project, connPropertyName, connectionManager);
					if (connectionString != null) {
						modelSettings.AppConfigConnectionString = connectionString.Text;
						string providerString = String.Empty;
						BackendConfigurationSettings backendConfigurationSettings = modelSettings.BackendConfigurationSettings;
						if (backendConfigurationSettings != null && backendConfigurationSettings.BackendConfiguration != null) {
							providerString = backendConfigurationSettings.BackendConfiguration.ProviderName;
						}
						bool isProviderCompatible = String.Equals(providerString, connectionString.DesignTimeProviderInvariantName, StringComparison.InvariantCultureIgnoreCase);
						if (!isProviderCompatible) {
							modelSettings.AppConfigConnectionString = String.Empty;
						}
						return isProviderCompatible;
					}
				} catch (Exception) {
				}
			}
			return false;
		}

        /// <summary>
        /// Adds a shape on the target diagram for each given shape's class, and deletes the source
        /// shapes when shouldDeleteOldItems is set, so the same call either copies or moves. All of
        /// this happens in one store transaction; disposing it without a commit rolls it back.
        /// </summary>
        internal static void MoveItemsToDiagram(IList<ShapeElement> shapes, EntityDiagramsDocData docData, Guid diagramID, Boolean shouldDeleteOldItems) {
            if (shapes == null || shapes.Count == 0 || docData == null) { return; }

            var model = docData.Model;
            if (model == null) { return; }

            try {
                using (var transaction = docData.Store.TransactionManager.BeginTransaction()) {
                    docData.OpenView(Constants.LogicalViewGuid, diagramID.ToString());
                    var diagram = docData.GetActiveDiagram();
                    // The target diagram is made the bridge's current diagram while shapes are
                    // added. The finally block resets it to null and refreshes the schema
                    // explorer, even when adding fails.
                    model.Bridge.CurrentDiagram = diagram;

                    foreach (var shape in shapes) {
                        diagram.AddNewShapeForExistingClass(model, shape.ModelElement as DomainElement);
                        if (shouldDeleteOldItems) {
                            shape.Delete();
                        }
                    }

                    transaction.Commit();
                }
            }
            finally {
                model.Bridge.CurrentDiagram = null;
                model.Bridge.RefreshSchemaExplorer();
            }
        }
	}
}
