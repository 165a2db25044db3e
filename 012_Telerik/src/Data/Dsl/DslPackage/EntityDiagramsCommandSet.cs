/*
 * Supplies the menu and context-menu commands of a Visual Studio DSL entity-diagram designer. Each
 * command pairs a status handler, which sets Visible, Enabled and Checked from the current
 * selection, with an action handler that edits the diagram, the model or the project.
 * GetMenuCommands takes the list built by the base class and appends the custom commands from
 * GetCustomMenuCommands, so the base list has to exist first; the custom validate command looks a
 * base command up in it. Handlers read shared state through CurrentSelection, CurrentDocView,
 * CurrentDocData and CurrentStore, and wrap model or shape changes in a store transaction that is
 * committed at the end. Table-mapping commands reach persistent types and tables through the
 * domain model's bridge, and two fields carry the hide-views toggle between its status and action
 * calls.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Telerik.OpenAccess.Common.UI;
using Telerik.VS.Data.Design;
using System.Globalization;
using Telerik.OpenAccess;
using System.Data.Common;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Relational.Backend;
using System.ComponentModel;
using EnvDTE;
using System.Collections;
using Telerik.Windows.Controls;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.Tools.MappingMigration;
using ProjectItem = EnvDTE.ProjectItem;
using Telerik.OpenAccess.Web.UI;
using CommandContextBoundMenuCommand = Microsoft.VisualStudio.Modeling.Shell.CommandContextBoundMenuCommand;
using Telerik.OpenAccess.Metadata;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational.Dbms;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Builds on EntityDiagramsCommandSetBase, which supplies the selection, the current document
    /// and view, and the standard modeling commands. This class adds its own commands to the list
    /// from GetMenuCommands and overrides several base status and delete handlers.
    /// </summary>
    [CLSCompliant(false)]
    internal class EntityDiagramsCommandSet : EntityDiagramsCommandSetBase
    {
        #region private members
        /// <summary>
        /// Serves both as the last entry of the zoom drop-down and as the input text that
        /// OnZoomAction treats as a zoom-to-fit request. Changing it in one place without the other
        /// would break that match.
        /// </summary>
        private const string ZOOMTOFIT = "Zoom to fit";
        /// <summary>
        /// The available zoom levels for the designer.
        /// </summary>
        private int[] _numericZoomLevels = { 10, 25, 33, 50, 75, 100, 125, 150, 200, 300, 400 };
        /// <summary>
        /// A list of the available zoom levels for the designer.
        /// </summary>
        private string[] zoomLevels;
        /// <summary>
        /// Extensions tested by the conversion status handlers. The context-menu checks use a
        /// case-sensitive EndsWith, so a file named Model.EDMX or Model.DBML does not enable them.
        /// </summary>
        private const string EdmxFileExtension = ".edmx";
        private const string DbmlFileExtension = ".dbml";
        /// <summary>
        /// Shared by OnHideViewsAction and OnHideViewsStatus. It is the value handed to each view
        /// shape before the toggle, and it drives the check mark of the Hide Views command.
        /// </summary>
        private bool viewsAreHidden;
        /// <summary>
        /// Gates OnHideViewsStatus. Only while it is true does the status handler rebuild
        /// viewsAreHidden from the visibility of the view shapes. Otherwise the flag keeps whatever
        /// the last action set.
        /// </summary>
        private bool isStateLoaded;
        /// <summary>
        /// Created on first use through the ToolboxHelper property, with this command set's service
        /// provider, and then reused.
        /// </summary>
        private EntityDiagramsToolboxHelper toolboxHelper;
        #endregion private members

        #region private properties
        /// <summary>
        /// Gets a list of the available zoom levels for the designer.
        /// </summary>
        private string[] ZoomLevels
        {
            get
            {
                // Builds the list once and caches it in zoomLevels. The eleven numbers become
                // strings such as "150%", are reversed so the list runs from "400%" down to "10%",
                // and "Zoom to fit" is appended, giving twelve entries.
                if (this.zoomLevels == null)
                {
                    List<string> levels = new List<string>();
                    foreach (int zoom in this._numericZoomLevels)
                    {
                        // Appends a literal % instead of the culture's percent symbol.
                        // OnZoomAction strips the invariant percent symbol before parsing, and
                        // that symbol is also %, so the entries parse back.
                        levels.Add((zoom).ToString() + "%");
                    }
                    levels.Reverse();
                    levels.Add(ZOOMTOFIT);
                    this.zoomLevels = levels.ToArray();
                }
                return this.zoomLevels;
            }
        }

        private Store CurrentStore
        {
            get
            {
                // Returns null rather than throwing when no document is open. Most callers in this
                // class dereference the store at once to begin a transaction, so they depend on a
                // document being present.
                if (this.CurrentDocData == null)
                {
                    return null;
                }

                return this.CurrentDocData.Store;
            }
        }

        private EntityDiagramsToolboxHelper ToolboxHelper
        {
            get
            {
                // Created lazily on first access and kept for the lifetime of this command set.
                if (this.toolboxHelper == null)
                {
                    this.toolboxHelper = new EntityDiagramsToolboxHelper(this.ServiceProvider);
                }
                return this.toolboxHelper;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityDiagramsCommandSet"/> class.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        public EntityDiagramsCommandSet(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        private EntityDiagramsDiagram EntityDiagramsDiagram
        {
            get
            {
                // Resolves the diagram in a fixed order. With no single selection the result is
                // null. A selected entity diagram is returned directly. Otherwise the diagram
                // shown in the current doc view is used if it is an EntityDiagramsDiagram, so a
                // selected shape on an open entity diagram still yields that diagram.
                if (this.SingleSelection == null)
                {
                    return null;
                }

                EntityDiagramsDiagram result = this.SingleSelection as EntityDiagramsDiagram;
                if (result == null && this.CurrentEntityDiagramsDocView != null)
                {
                    result = ((DiagramDocView)this.CurrentEntityDiagramsDocView).CurrentDiagram as EntityDiagramsDiagram;
                }
                return result;
            }
        }

        private DomainModel DomainModel
        {
            get
            {
                // Null when the document's root element is not a DomainModel. Because
                // CurrentDocData is dereferenced directly, reading this with no document loaded
                // throws.
                return this.CurrentDocData.RootElement as DomainModel;
            }
        }

        private bool IsDiagramSelected()
        {
            // Narrows the base check to entity diagrams by also requiring the
            // EntityDiagramsDiagram property to resolve.
            return base.IsDiagramSelected() && this.EntityDiagramsDiagram != null;
        }

          /// <summary>
        /// Gets the modelling package.
        /// </summary>
        /// <value>The modelling package.</value>
        protected EntityDiagramsPackage ModellingPackage
        {
            get
            {
                // Resolves the package registered as the Package service. The result is null when
                // that service is absent or belongs to another package type.
                EntityDiagramsPackage package = null;

                package = this.ServiceProvider.GetService(typeof(Package)) as EntityDiagramsPackage;

                return package;
            }
        }

        protected ModelMappingDetailsToolWindow ModelMappingDetailsToolWindow
        {
            get
            {
                ModelMappingDetailsToolWindow window = null;

                // Each tool-window property passes a missing package on as null. That is why
                // handlers such as OnMappingDetailsEditor check the window before showing it.
                EntityDiagramsPackage package = this.ModellingPackage;
                if (package != null)
                {
                    window = package.ModelMappingDetailsToolWindow;
                }

                return window;
            }
        }

        protected ModelSchemaExplorerToolWindow ModelSchemaExplorerToolWindow
        {
            get
            {
                ModelSchemaExplorerToolWindow explorer = null;

                // Same lookup as the mapping details window, for the schema explorer; null when
                // the package cannot be resolved.
                EntityDiagramsPackage package = this.ModellingPackage;
                if (package != null)
                {
                    explorer = package.ModelSchemaExplorerToolWindow;
                }

                return explorer;
            }
        }

        protected ModelObjectExplorerToolWindow ModelObjectExplorerToolWindow
        {
            get
            {
                ModelObjectExplorerToolWindow explorer = null;

                // Same lookup, for the object explorer; its handler also checks the window frame
                // before showing it.
                EntityDiagramsPackage package = this.ModellingPackage;
                if (package != null)
                {
                    explorer = package.ModelObjectExplorerToolWindow;
                }

                return explorer;
            }
        }

        /// <summary>
        /// Gets a menu command with the specified CommandID, or null if none matches
        /// </summary>
        /// <param name="commands"></param>
        /// <param name="commandId"></param>
        /// <returns></returns>
        private MenuCommand GetCommandByID(IList<MenuCommand> commands, CommandID commandId)
        {
            // A null list is treated as a caller error and throws ArgumentNullException. An empty
            // list, or one with no match, returns null.
            if (commands == null)
            {
                throw new ArgumentNullException("commands");
            }

            // Returns only the first match in list order, even when several commands share the ID.
            // GetCommandsByID collects every match instead.
            foreach (MenuCommand command in commands)
            {
                if (command.CommandID == commandId)
                {
                    return command;
                }
            }

            return null;
        }


        /// <summary>
        /// Get all the commands with the specified command id.
        /// </summary>
        /// <param name="commands">The list that will be populated with all the commands</param>
        /// <param name="commandId">The command id that needs to be returned.</param>
        private IList<MenuCommand> GetCommandsByID(IList<MenuCommand> commands, CommandID commandId)
        {
            if (commands == null)
            {
                throw new ArgumentNullException("commands");
            }

            // Always returns a fresh list, which is empty when nothing matches and is never null.
            IList<MenuCommand> returnCommands = new List<MenuCommand>();

            foreach (MenuCommand command in commands)
            {
                if (command.CommandID == commandId)
                {
                    returnCommands.Add(command);
                }
            }

            return returnCommands;
        }

        #region Tools

        /// <summary>
        /// Creates a new element of the given domain class and places its shape where the context
        /// menu was opened. Classes and interfaces go into the model's Types and comments into
        /// Comments.
        /// </summary>
        internal void OnAddModelElementAction(Guid elementId)
        {
            NamedElement element = null;
            // Hard cast: throws InvalidCastException unless the first selected item resolves to
            // the DomainModel. OnAddItemStatus enables the add commands only in that situation.
            DomainModel domainModel = (DomainModel)this.GetFirstSelectedModelElement();

            // Create the element
            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                // Any element ID other than class, interface or comment is created but attached to
                // neither Types nor Comments below.
                element = DslBridge.AddDefaultDomainElement(this.CurrentStore, elementId);

                if (elementId == DomainClass.DomainClassId || elementId == Interface.DomainClassId)
                {
                    domainModel.Types.Add(element as DomainType);
                }
                else if (elementId == Comment.DomainClassId)
                {
                    domainModel.Comments.Add(element as Comment);
                }

                // Runs inside the same transaction, so the unique name is committed together with
                // the new element.
                DomainClassInfo.SetUniqueName(element);
                transaction.Commit();
            }

            // Add the element to the diagram.
            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                // This second transaction starts after the first has committed. The presentations
                // read here are therefore those that exist once the element is in the model.
                LinkedElementCollection<PresentationElement> presentations = PresentationViewsSubject.GetPresentation(element);
                // Only the first presentation is moved. When the element has none, the empty
                // transaction is rolled back instead of committed.
                if (presentations.Count > 0)
                {
                    // Assumes the first presentation is a NodeShape. Its location is taken from
                    // the doc view's context-menu mouse position.
                    NodeShape nodeShape = presentations[0] as NodeShape;
                    // Position the element at the mouse location
                    nodeShape.Location = ((DiagramDocView)this.CurrentEntityDiagramsDocView).ContextMenuMousePosition;
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Enables the add-element commands only when an entity diagram is shown and the first
        /// selected item resolves to the DomainModel. The diagram itself has the DomainModel as its
        /// model element, so selecting the diagram background meets the test.
        /// </summary>
        protected void OnAddItemStatus(object sender, EventArgs e)
        {
            MenuCommand tool = sender as MenuCommand;
            if (this.CurrentDocView != null
                && this.CurrentDocView.CurrentDiagram is EntityDiagramsDiagram
                && this.GetFirstSelectedModelElement() is DomainModel)
            {
                tool.Visible = tool.Enabled = true;
            }
            else
            {
                tool.Visible = tool.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same test as OnAddItemStatus to the add-diagram command.
        /// </summary>
        protected void OnAddDiagramStatus(object sender, EventArgs e)
        {
            MenuCommand tool = sender as MenuCommand;
            if (this.CurrentDocView != null
                && this.CurrentDocView.CurrentDiagram is EntityDiagramsDiagram
                && this.GetFirstSelectedModelElement() is DomainModel)
            {
                tool.Visible = tool.Enabled = true;
            }
            else
            {
                tool.Visible = tool.Enabled = false;
            }
        }

        protected void OnAddDiagramAction(object sender, EventArgs e)
        {
            // Opens a new logical view on the same document. The view is identified by a freshly
            // generated diagram ID passed as a string. The hard cast requires the document data to
            // be EntityDiagramsDocData.
            EntityDiagramsDocData entityDataDiagramsDocData = (EntityDiagramsDocData)this.CurrentDocData;
            entityDataDiagramsDocData.OpenView(Constants.LogicalViewGuid, EntityDiagramsEditorFactory.GetNewDiagramID().ToString());
        }
        /// <summary>
        /// The sender check means an entity is created only when a real MenuCommand calls this. The
        /// interface and comment handlers below follow the same pattern.
        /// </summary>
        protected void OnAddEntityAction(object sender, EventArgs e)
        {
            MenuCommand tool = sender as MenuCommand;
            if (tool != null)
            {
                OnAddModelElementAction(DomainClass.DomainClassId);
            }
        }

        internal void OnAddInterfaceAction(object sender, EventArgs e)
        {
            MenuCommand tool = sender as MenuCommand;
            if (tool != null)
            {
                OnAddModelElementAction(Interface.DomainClassId);
            }
        }

        protected void OnAddCommentAction(object sender, EventArgs e)
        {
            MenuCommand tool = sender as MenuCommand;
            if (tool != null)
            {
                OnAddModelElementAction(Comment.DomainClassId);
            }
        }

        /// <summary>
        /// Shared status for most diagram commands. The command is shown and enabled exactly when
        /// the EntityDiagramsDiagram property resolves.
        /// </summary>
        protected void OnDiagramExistStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            bool isMenuVisible = false;
            if (menu != null)
            {
                isMenuVisible = this.EntityDiagramsDiagram != null ? true : false;
            }
            menu.Visible = menu.Enabled = isMenuVisible;
        }

        /// <summary>
        /// Shows the about dialog modally, so the command returns only after the dialog is closed.
        /// </summary>
        protected void OnAbout(object sender, EventArgs e)
        {
            AboutForm dlg = new AboutForm();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Forwards to the base ValidateModel command, which GetCustomMenuCommands stored in this
        /// command's Properties under "ValidateCommand". If the entry is absent or is not a
        /// MenuCommand, nothing happens.
        /// </summary>
        protected void OnValidateMenuAction(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            MenuCommand validateMenu = menu.Properties["ValidateCommand"] as MenuCommand;
            if (validateMenu != null)
            {
                validateMenu.Invoke();
            }
        }

        /// <summary>
        /// Processes zoom operations. Sender is the actual menu command that triggered this handler.
        /// In this case it will be a zoom-in or zoom-out command.
        /// Will do nothing if there is no active diagram.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnZoomMenuAction(object sender, EventArgs e)
        {
            // Ignores commands whose GUID differs from the one listed. Zoom in and zoom out are
            // then told apart by comparing the whole CommandID.
            MenuCommand command = sender as MenuCommand;
            if (!command.CommandID.Guid.Equals(new Guid("5515220a-72b9-4f36-858d-65df5fcb9ba3")))
                return;
            // Each zoom step returns the new factor, which is written to CurrentZoomFactor.
            // OnZoomAction reads that value when the combo box asks which percentage to show.
            Diagram diagram = this.CurrentDocView.CurrentDiagram;
            if (diagram != null)
            {
                if (Constants.ZoomInCommandId == command.CommandID)
                {
                    CurrentEntityDiagramsDocView.CurrentZoomFactor = DomainModelHelper.ZoomDiagramIn(diagram);
                }
                else if (Constants.ZoomOutCommandId == command.CommandID)
                {
                    CurrentEntityDiagramsDocView.CurrentZoomFactor = DomainModelHelper.ZoomDiagramOut(diagram);
                }
            }
        }

        protected void OnDiagramMenuAction(object sender, EventArgs e)
        {
            // Applies the same GUID gate as OnZoomMenuAction before choosing between layout and
            // export.
            MenuCommand menu = sender as MenuCommand;
            if (!menu.CommandID.Guid.Equals(new Guid("5515220a-72b9-4f36-858d-65df5fcb9ba3")))
                return;
            // Both layout and export need an EntityDiagramsDiagram. Any other kind of diagram
            // makes the handler do nothing.
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null)
            {
                if (Constants.LayoutDiagramCommandId == menu.CommandID)
                {
                    // Perform auto layout, if there is an active diagram.
                    diagram.AutoLayoutDiagram();
                }
                else if (Constants.ExportAsImageCommandId == menu.CommandID)
                {
                    // Export bitmap, if there is an active diagram.
                    // Note: The diagram contains only shapes that have a corresponding model entity
                    if (diagram.NestedChildShapes.Count != 0)
                    {
                        // The filter entry the user picks does not choose the format. The
                        // extension in the typed file name does, as the switch below shows.
                        SaveFileDialog saveAsDialog = new SaveFileDialog();
                        saveAsDialog.Filter = "Windows 24-bit bitmap (*.bmp)|*.bmp|JPEG Interchange format (*.jpg)|*.jpg|Graphic Interchange format (*.gif)|*.gif|Portable Network Graphics (*.png)|*.png|Tagged Image file format (*.tif)|*.tif";
                        if (DialogResult.OK == saveAsDialog.ShowDialog())
                        {
                            Bitmap diagramBitmap = diagram.CreateBitmap(diagram.NestedChildShapes, Diagram.CreateBitmapPreference.FavorSmallSizeOverClarity);
                            if (diagramBitmap != null)
                            {
                                // Takes the text after the last dot and lower-cases it, so
                                // "Model.PNG" gives "png". A name without a dot gives LastIndexOf
                                // = -1, so Substring(0) returns the whole name. That falls to the
                                // default case and is saved as a bitmap.
                                switch (saveAsDialog.FileName.Substring(saveAsDialog.FileName.LastIndexOf('.') + 1).ToLower())
                                {
                                    case "bmp":
                                        diagramBitmap.Save(saveAsDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                        break;
                                    case "jpg":
                                        diagramBitmap.Save(saveAsDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                                        break;
                                    case "gif":
                                        diagramBitmap.Save(saveAsDialog.FileName, System.Drawing.Imaging.ImageFormat.Gif);
                                        break;
                                    case "png":
                                        // Only PNG export makes a colour transparent. Every pure
                                        // white pixel is affected, including white inside shapes.
                                        diagramBitmap.MakeTransparent(Color.White);
                                        diagramBitmap.Save(saveAsDialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                                        break;
                                    case "tif":
                                        diagramBitmap.Save(saveAsDialog.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
                                        break;
                                    default:
                                        diagramBitmap.Save(saveAsDialog.FileName, ImageFormat.Bmp);
                                        break;
                                }
                            }
                            else
                            {
                                // A null bitmap from CreateBitmap is reported to the user instead
                                // of writing a file.
                                System.Windows.Forms.MessageBox.Show("Unable to export to image!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // An empty diagram is reported and no save dialog is shown.
                        System.Windows.Forms.MessageBox.Show("Cannot export an empty diagram to image", "Empty diagram", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        protected void OnShowGridMenuStatus(object sender, EventArgs e)
        {
            // Show Grid uses the same visibility rule as the other diagram commands.
            this.OnDiagramExistStatus(sender,e);
        }

        /// <summary>
        /// Shows the command only on an entity diagram and copies the diagram's SnapToGrid into the
        /// check mark. The mark therefore follows whichever diagram is active.
        /// </summary>
        internal void OnSnapToGridStatus(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            if (command != null)
            {
                EntityDiagramsDiagram entityDiagram = this.EntityDiagramsDiagram;
                if (entityDiagram != null)
                {
                    command.Enabled = command.Visible = true;
                    command.Checked = entityDiagram.SnapToGrid;
                }
                else
                {
                    command.Enabled = command.Visible = false;
                }
            }
        }

        internal void OnSnapToGridMenuAction(object sender, EventArgs e)
        {
            EntityDiagramsDiagram entityDiagram = this.EntityDiagramsDiagram;
            if (entityDiagram != null)
            {
                MenuCommand command = sender as MenuCommand;
                // Flips the check mark first and then copies it to the diagram, so the menu state
                // and the diagram setting change together.
                command.Checked = !command.Checked;
                entityDiagram.SnapToGrid = command.Checked;
            }
        }

        protected void OnShowGridMenuAction(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            // Toggles the grid and invalidates the diagram so the change is repainted at once. The
            // status handler does not set Checked, so the mark reflects only what this toggle last
            // set.
            command.Checked = !command.Checked;
            this.CurrentDocView.CurrentDiagram.ShowGrid = command.Checked;
            this.CurrentDocView.CurrentDiagram.Invalidate();
        }

        /// <summary>
        /// Provide handler for status event for the Zoom combo box offered by designer.
        /// </summary>
        /// <param name="sender">Sender command object.</param>
        /// <param name="e">Event arguments.</param>
        protected void OnZoomAction(object sender, EventArgs e)
        {
            //we adapted zoom custom command to use our own list instead of native list of Diagram 
            //we have used ZoomComboGetList command instead of standard ZoomingCommandId.ZoomCommand 
            OleMenuCmdEventArgs eventArgs = e as OleMenuCmdEventArgs;
            // Follows the drop-down combo protocol. A call with an input value and no output
            // pointer sets the zoom. A call with an output pointer and no input asks for the text
            // to display. Any other combination is ignored.
            if (eventArgs != null)
            {
                object input = eventArgs.InValue;
                IntPtr vOut = eventArgs.OutValue;

                // if an input value is given, modify the diagram zoom percentage accordingly
                // if it is null, we are querying the status, so return the current zoom value
                if (vOut == IntPtr.Zero && input != null)
                {
                    // the call designating an specific value from the drop down list
                    string inputString = input.ToString();
                    // Zoom to fit is stored as a factor of 0. The next status query performs the
                    // fit and replaces the 0 with the resulting percentage.
                    if (inputString.Equals(ZOOMTOFIT))
                    {
                        this.CurrentEntityDiagramsDocView.CurrentZoomFactor = 0.0f; //means autozoom
                    }
                    else
                    {
                        int zoom;
                        try
                        {
                            // Strips the invariant percent symbol and parses with the current
                            // culture, so "150%" gives 150. Values outside 0 to 1000 are dropped,
                            // and text that does not parse throws into the empty catch. In both
                            // cases the zoom stays as it was. A typed "0%" is stored as 0 and is
                            // then handled as zoom to fit.
                            zoom = int.Parse(inputString.Replace(NumberFormatInfo.InvariantInfo.PercentSymbol, ""),
                                System.Globalization.CultureInfo.CurrentCulture);
                            if (zoom >= 0 && zoom <= 1000)
                                this.CurrentEntityDiagramsDocView.CurrentZoomFactor = zoom;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (vOut != IntPtr.Zero && input == null)
                {
                    // input was null so get the requested status
                    Diagram diagram = ((this.CurrentDocView != null) ? this.CurrentDocView.CurrentDiagram : null);
                    if (diagram != null)
                    {
                        // A factor of 0 means fit. The view is fitted to the diagram and its
                        // resulting ZoomFactor, a fraction, becomes a percentage: 0.8 becomes 80.
                        if (this.CurrentEntityDiagramsDocView.CurrentZoomFactor == 0.0f)
                        {
                            diagram.ActiveDiagramView.DiagramClientView.ZoomToFit();
                            this.CurrentEntityDiagramsDocView.CurrentZoomFactor = diagram.ActiveDiagramView.DiagramClientView.ZoomFactor * 100;
                        }
                        else
                        {
                            // Otherwise the stored percentage is applied around the view centre as
                            // a fraction, so 150 becomes 1.5.
                            if (diagram.ActiveDiagramView != null)
                                diagram.ActiveDiagramView.DiagramClientView.ZoomAtViewCenter(this.CurrentEntityDiagramsDocView.CurrentZoomFactor / 100.0F);
                        }
                        // Writes the factor as text into the native VARIANT at the output pointer.
                        // Convert.ToInt32 rounds to the nearest integer, so 79.6 is shown as
                        // "80%".
                        Marshal.GetNativeVariantForObject(Convert.ToInt32(this.CurrentEntityDiagramsDocView.CurrentZoomFactor).ToString() + NumberFormatInfo.InvariantInfo.PercentSymbol, vOut);
                    }
                }
            }
        }
        /// <summary>
        /// Satisfies VS retrieval of the list of possible zoom values.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments.</param>
        protected void OnZoomComboGetListAction(object sender, EventArgs e)
        {
            // Missing or empty arguments carry no output pointer, so there is nothing to fill.
            if (e == null || e == EventArgs.Empty)
                return;

            OleMenuCmdEventArgs eventArgs = e as OleMenuCmdEventArgs;
            // Returns the list only for a query call, which has no input and a non-null output
            // pointer. The string array from ZoomLevels is marshalled as a VARIANT holding an
            // array of strings, which the combo uses as its entries.
            if (eventArgs != null)
            {
                object input = eventArgs.InValue;
                IntPtr vOut = eventArgs.OutValue;

                // the list is only returned when it is queried without an input value
                if (input != null)
                    return;
                else if (vOut != IntPtr.Zero)
                {
                    // input was null so get the requested status
                    Marshal.GetNativeVariantForObject(ZoomLevels, vOut);
                }
            }
        }

        /// <summary>
        /// Both connector handlers do nothing unless an entity diagram resolves. The diagram's
        /// ShowAllLinks and HideAllLinks decide which links change.
        /// </summary>
        private void OnShowAllConnectorsAction(object sender, EventArgs e)
        {
            if (this.EntityDiagramsDiagram == null)
            {
                return;
            }
            this.EntityDiagramsDiagram.ShowAllLinks();
        }

        private void OnHideAllConnectorsAction(object sender, EventArgs e)
        {
            if (this.EntityDiagramsDiagram == null)
            {
                return;
            }
            this.EntityDiagramsDiagram.HideAllLinks();
        }

        /// <summary>
        /// Connector commands appear only when exactly one item is selected and it resolves to the
        /// DomainModel, that is, the diagram itself.
        /// </summary>
        protected void OnConnectorsActionStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            bool isMenuVisible = false;
            if (this.CurrentSelection.Count == 1)
            {
                ModelElement modelElement = this.GetFirstSelectedModelElement();
                if (modelElement is DomainModel)
                {
                    isMenuVisible = true;
                }
            }
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        /// <summary>
        /// Move up and move down are offered only when exactly one Property is selected.
        /// </summary>
        protected void OnMoveMenuStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            bool isMenuVisible = false;
            if (this.CurrentSelection.Count == 1)
            {
                ModelElement modelElement = this.GetFirstSelectedModelElement();
                if (modelElement is Property)
                {
                    isMenuVisible = true;
                }
            }
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        protected void OnMoveUpMenuAction(object sender, EventArgs e)
        {
            this.ProccessCompartmentShapeMemberReordering(true);
        }

        protected void OnMoveDownMenuAction(object sender, EventArgs e)
        {
            this.ProccessCompartmentShapeMemberReordering(false);
        }

        /// <summary>
        /// Reorders the selected property within its owning type's Properties collection through
        /// SortingAndFilteringHelper, which is given the store to work in.
        /// </summary>
        protected void ProccessCompartmentShapeMemberReordering(bool moveUp)
        {
            if (this.CurrentSelection.Count == 1)
            {
                // This is being handled in Property element changing event that changes the property order
                Property property = this.GetFirstSelectedModelElement() as Property;
                if (property != null)
                {
                    // Reads the primary selected diagram item before the move, so the selection
                    // can be restored from it afterwards.
                    DiagramClientView diagramClientView = this.EntityDiagramsDiagram.ActiveDiagramView.DiagramClientView;
                    DiagramItem selectedDiagramItem = diagramClientView.Selection.PrimaryItem;
                    int currentListItemSubfieldIndex = -1;
                    if (moveUp)
                    {
                        SortingAndFilteringHelper.MoveMemberUp(this.CurrentStore, property.DomainType.Properties, property);
                    }
                    else
                    {
                        SortingAndFilteringHelper.MoveMemberDown(this.CurrentStore, property.DomainType.Properties, property);
                    }
                    if (currentListItemSubfieldIndex != -1)
                    {
                        // This is done to re-select the item that was previously selected
                        EntityDiagramsDiagram.UpdateSelection(this.EntityDiagramsDiagram, selectedDiagramItem.Shape,
                            selectedDiagramItem.Field, new ListItemSubField(currentListItemSubfieldIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Matches exact runtime types with Contains on GetType(), so a subclass of a listed type
        /// does not enable Locate. An empty selection hides the command.
        /// </summary>
        private void OnLocateMenuStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            Type[] acceptableTypes = { typeof(DomainClass), typeof(Interface),
                typeof(Property), typeof(NavigationalProperty), typeof(ImplementedProperty) };
            menu.Enabled = menu.Visible = element != null && acceptableTypes.Contains(element.GetType());
        }

        /// <summary>
        /// Selects the element in the model object explorer together with its owning type. A class
        /// or interface is selected on its own, a property with its DomainType, a navigational
        /// property with its DomainClass, and an implemented property with its Implementor.
        /// </summary>
        private void OnLocateMenuAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();
            if (element is DomainType)
            {
                this.ModellingPackage.ModelObjectExplorerToolWindow.SelectDomainElement((DomainType)element, null);
            }
            else if (element is Property)
            {
                Property property = element as Property;
                this.ModellingPackage.ModelObjectExplorerToolWindow.SelectDomainElement(property.DomainType, property);
            }
            else if (element is NavigationalProperty)
            {
                NavigationalProperty property = element as NavigationalProperty;
                this.ModellingPackage.ModelObjectExplorerToolWindow.SelectDomainElement(property.DomainClass, property);
            }
            else if (element is ImplementedProperty)
            {
                ImplementedProperty property = element as ImplementedProperty;
                this.ModellingPackage.ModelObjectExplorerToolWindow.SelectDomainElement(property.Implementor, property);
            }
        }

        // Workaround to override defaults actions. (we don't need this feature).

        private void DisabledStatus(object sender, EventArgs e)
        {
            // Status for commands kept out of the menus: the command is hidden, while Enabled is
            // set to true.
            MenuCommand upgradeMenu = sender as MenuCommand;
            upgradeMenu.Visible = false;
            upgradeMenu.Enabled = true;
        }

        /// <summary>
        /// Works on the project selected in the host, not on the open diagram. Without a selected
        /// project nothing happens.
        /// </summary>
        private void OnUpgradeProjectAction(object sender, EventArgs e)
        {
            DTE dte = ServiceLocator.DTEObject;
            Project project = Telerik.OpenAccess.Common.UI.Utils.GetSelectedProject((EnvDTE._DTE)dte);

            if (project == null)
            {
                return;
            }

            UpdateModelFormController controller = new UpdateModelFormController(project);
            controller.ShuwUpgradeProjectView();

        }

        /// <summary>
        /// Shows the command when the selected project contains at least one .dbml file. Any
        /// exception while querying the project hides the command instead of escaping from the
        /// status query.
        /// </summary>
        private void OnConvertFromL2SStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }
            try
            {
                bool isMenuVisible = false;

                DTE dte = ServiceLocator.DTEObject;
                Project project = Telerik.OpenAccess.Common.UI.Utils.GetSelectedProject((EnvDTE._DTE)dte);

                if (project != null)
                {
                    isMenuVisible = Telerik.OpenAccess.Tools.VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(project, DbmlFileExtension).Count > 0;
                }

                menu.Visible = menu.Enabled = isMenuVisible;
            }
            catch
            {
                menu.Visible = menu.Enabled = false;
            }

        }

        private void OnConvertFromL2SAction(object sender, EventArgs e)
        {
            // Conversion is delegated to the editor service. When no service is available the
            // command does nothing.
            IDslEditorService service = DslServiceLocator.Instance.EditorService;
            if (service == null)
            {
                return;
            }
            service.GetL2SConversionWizard();
        }

        /// <summary>
        /// Status for the Solution Explorer context menu. A selected item is offered conversion
        /// only when its project is not a web site project, the item is not excluded from the
        /// solution, and its full path ends with .dbml.
        /// </summary>
        private void OnConvertFromL2SContextMenuStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }
            bool isMenuVisible = false;
            ProjectItem projectItem = this.GetSelectedProjectItem();
            if (projectItem != null)
            {
                Project project = projectItem.ContainingProject;
                bool isWebSiteProject = Telerik.VS.Data.Design.Utils.IsWebSiteProject(project);
                if (isWebSiteProject)
                {
                    isMenuVisible = false;
                }
                else if (IsProjectItemExcluded(project, projectItem, DbmlFileExtension))
                {
                    isMenuVisible = false;
                }
                else
                {
                    isMenuVisible = Telerik.OpenAccess.Tools.VisualStudioHelper.Instance.GetProjectItemFullPath(projectItem).EndsWith(DbmlFileExtension);
                }
            }
            menu.Visible = menu.Enabled = isMenuVisible;
        }

        private void OnConvertFromL2SContextMenuAction(object sender, EventArgs e)
        {
            // The selected item only gates the call. The wizard is opened through the editor
            // service, as in the main-menu handler.
            ProjectItem projectItem = this.GetSelectedProjectItem();
            if (projectItem == null)
            {
                return;
            }
            IDslEditorService service = DslServiceLocator.Instance.EditorService;
            if (service == null)
            {
                return;
            }
            service.GetL2SConversionWizard();
        }

        /// <summary>
        /// Uses the same rules as the L2S context status, for .edmx files.
        /// </summary>
        private void OnConvertFromEFContextMenuStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }
            bool isMenuVisible = false;
            ProjectItem projectItem = this.GetSelectedProjectItem();
            if (projectItem != null)
            {
                Project project = projectItem.ContainingProject;
                bool isWebSiteProject = Telerik.VS.Data.Design.Utils.IsWebSiteProject(project);
                if (isWebSiteProject)
                {
                    isMenuVisible = false;
                }
                else if (IsProjectItemExcluded(project, projectItem, EdmxFileExtension))
                {
                    isMenuVisible = false;
                }
                else
                {
                    isMenuVisible = Telerik.OpenAccess.Tools.VisualStudioHelper.Instance.GetProjectItemFullPath(projectItem).EndsWith(EdmxFileExtension);
                }
            }
            menu.Visible = menu.Enabled = isMenuVisible;
        }

        private void OnConvertFromEFContextMenuAction(object sender, EventArgs e)
        {
            ProjectItem projectItem = this.GetSelectedProjectItem();
            if (projectItem == null)
            {
                return;
            }
            IDslEditorService service = DslServiceLocator.Instance.EditorService;
            if (service == null)
            {
                return;
            }

            service.GetEFConversionWizard();
        }

        /// <summary>
        /// Main-menu counterpart of the EF context action. It only needs the editor service to be
        /// available.
        /// </summary>
        private void OnConvertFromEFAction(object sender, EventArgs e)
        {
            IDslEditorService service = DslServiceLocator.Instance.EditorService;
            if (service == null)
            {
                return;
            }

            service.GetEFConversionWizard();
        }

        /// <summary>
        /// Mirrors OnConvertFromL2SStatus for .edmx files, and exceptions likewise hide the
        /// command.
        /// </summary>
        private void OnConvertFromEFStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }

            try
            {
                bool isMenuVisible = false;

                DTE dte = ServiceLocator.DTEObject;
                Project project = Telerik.OpenAccess.Common.UI.Utils.GetSelectedProject((EnvDTE._DTE)dte);

                if (project != null)
                {
                    isMenuVisible = Telerik.OpenAccess.Tools.VisualStudioHelper.Instance.GetProjectFilesFullPathByExtension(project, EdmxFileExtension).Count > 0;
                }

                menu.Visible = menu.Enabled = isMenuVisible;
            }
            catch
            {
                menu.Visible = menu.Enabled = false;
            }
        }

        /// <summary>
        /// Null arguments or an empty extension return false, which means not excluded. The
        /// extension takes part only in that check.
        /// </summary>
        private static bool IsProjectItemExcluded(Project project, ProjectItem projectItem, string extension)
        {
            if (project == null || projectItem == null || string.IsNullOrEmpty(extension))
            {
                return false;
            }

            string projectItemFullPath = projectItem.get_FileNames(0);
            // FindProjectItem searches the whole solution for the item's file name. A null result
            // is read as the item being excluded.
            ProjectItem nonExcludedProjectItem = projectItem.DTE.Solution.FindProjectItem(projectItemFullPath);

            return nonExcludedProjectItem == null;
        }


        /// <summary>
        /// Updates assembly references of the first project found in the solution, not of the
        /// selected one.
        /// </summary>
        private void OnUpgradeProjectReferencesAction(object sender, EventArgs e)
        {
            MenuCommand updateReferences = sender as MenuCommand;
            Project project = this.GetFirstSolutionProject(updateReferences);
            if (project == null)
            {
                return;
            }

            Telerik.OpenAccess.Tools.MappingMigration.Utils.UpdateAssemblyReferences(project);
        }

        /// <summary>
        /// Walks the solution's top-level entries in order. For an entry of the kind marked as a
        /// solution folder, the first project inside that folder is taken; otherwise the entry
        /// itself is. The first non-null result wins. A null command or an empty solution gives
        /// null.
        /// </summary>
        private Project GetFirstSolutionProject(MenuCommand command)
        {
            if (command == null)
            {
                return null;
            }

            Project resultProject = null;
            DTE dte = ServiceLocator.DTEObject;
            foreach (Project project in dte.Solution.Projects)
            {
                if (project.Kind == "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}") // is solution folder
                {
                    resultProject = Telerik.OpenAccess.Tools.MappingMigration.Utils.GetFirstProjectInSolutionFolder(project);
                }
                else
                {
                    resultProject = project;
                }

                if (resultProject != null)
                {
                    break;
                }
            }

            return resultProject;
        }

        /// <summary>
        /// Reads the current selection from the Solution Explorer's UIHierarchy and returns the
        /// first selected node's object as a ProjectItem. A node whose object is not a project
        /// item, such as a project node, gives null.
        /// </summary>
        private ProjectItem GetSelectedProjectItem()
        {
            EnvDTE.Window window = ServiceLocator.DTEObject.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer);
            if (window == null)
            {
                return null;
            }

            UIHierarchy uiH = window.Object as UIHierarchy;
            if (uiH == null)
            {
                return null;
            }
            object[] selectedItems = uiH.SelectedItems as object[];

            if (selectedItems.Length > 0)
            {
                UIHierarchyItem item = selectedItems[0] as UIHierarchyItem;
                return item.Object as ProjectItem;
            }

            return null;
        }

        // We override "Copy", "Cut" and "Paste" actions to remove groupped elements.
        private void OnPastMenuAction(object sender, EventArgs e)
        {
            // Paste reads the element group prototype from the clipboard and branches on the
            // domain class of its first proto element.
            System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
            ElementGroupPrototype prototype = data.GetData(ElementGroupPrototype.DefaultDataFormatName) as ElementGroupPrototype;

            // Property, interface and class prototypes take the else branch below. Any other kind
            // gets a null type and is merged onto the diagram.
            Type type = GetElementType(prototype.ProtoElements[0].DomainClassId);
            if (type == null)
            {
                Diagram diagram = this.CurrentDocView.CurrentDiagram;
                // Merges only when the diagram accepts the data. The merge point is the location
                // of the first selected shape's bounding box, or the origin when no shape is
                // selected.
                if (diagram != null && diagram.ElementOperations.CanMerge(diagram, data))
                {
                    // The merge runs in its own transaction, so the pasted elements enter the
                    // store as one committed change.
                    using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                    {
                        diagram.ElementOperations.Merge(diagram, data, this.GetMergePointF());
                        transaction.Commit();
                    }
                }
            }
            else
            {
                ModelElement selectedModelElement = GetFirstSelectedModelElement();
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    // The prototype becomes new elements in the store, and each is added as a
                    // Property: either to the selected class or to the type that owns the selected
                    // property. With any other selection the group is created but attached to
                    // nothing.
                    ElementGroup newElementGroup = prototype.CreateElementGroup(this.CurrentStore);
                    if (selectedModelElement is DomainClass)
                    {
                        foreach (ModelElement newElement in newElementGroup.ModelElements)
                        {
                            ((DomainClass)selectedModelElement).Properties.Add(newElement as Property);
                        }
                    }
                    else if (selectedModelElement is Property)
                    {
                        Property propertyElement = selectedModelElement as Property;
                        if (propertyElement.DomainType != null)
                        {
                            foreach (ModelElement newElement in newElementGroup.ModelElements)
                            {
                                propertyElement.DomainType.Properties.Add(newElement as Property);
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copy only fills the clipboard; the group returned by SetDataObject is not used further
        /// here.
        /// </summary>
        private void OnCopyMenuAction(object sender, EventArgs e)
        {
            ElementGroup elementGroup;

            this.SetDataObject(out elementGroup);
        }

        /// <summary>
        /// Overrides default actions because we don't allow to delete groupped
        /// parent elements.
        /// </summary>
        private void OnCutMenuAction(object sender, EventArgs e)
        {
            // Cut copies first and then deletes inside one transaction. When nothing could be
            // copied, nothing is deleted.
            ElementGroup elementGroup;
            this.SetDataObject(out elementGroup);
            if (elementGroup.ModelElements.Count > 0)
            {
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    // A group of some other kind deletes only its root elements. A group of
                    // properties, interfaces or classes deletes every model element in the group.
                    if (null == GetElementType(elementGroup.ModelElements[0].GetDomainClass().Id))
                    {
                        for (int i = 0; i < elementGroup.RootElements.Count; i++)
                        {
                            elementGroup.RootElements[i].Delete();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < elementGroup.ModelElements.Count; i++)
                        {
                            elementGroup.ModelElements[i].Delete();
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Alignment uses the primary selection as the reference. Each selected NodeShape takes the
        /// primary's left edge and keeps its own Y. Connectors and other items that are not nodes
        /// are skipped.
        /// </summary>
        private void OnAlignLeftAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double left = (primarySelection.Shape as NodeShape).Location.X;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            (shape as NodeShape).Location = new PointD(left, (shape as NodeShape).Location.Y);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Same pattern, setting each node's top edge to the primary shape's Location.Y.
        /// </summary>
        private void OnAlignTopAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double top = (primarySelection.Shape as NodeShape).Location.Y;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Location = new PointD(nodeShape.Location.X, top);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Aligns right edges. With the primary's right edge at 10 and a shape 2 wide, that shape's
        /// X becomes 8.
        /// </summary>
        private void OnAlignRightAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double right = (primarySelection.Shape as NodeShape).AbsoluteBoundingBox.Right;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Location = new PointD(right - nodeShape.Size.Width, nodeShape.Location.Y);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Aligns bottom edges by subtracting each shape's own height from the primary's bottom.
        /// With the bottom at 12 and a height of 3, the shape's Y becomes 9.
        /// </summary>
        private void OnAlignBottomAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double bottom = (primarySelection.Shape as NodeShape).AbsoluteBoundingBox.Bottom;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Location = new PointD(nodeShape.Location.X, bottom - nodeShape.Size.Height);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Puts each node's centre on the primary's horizontal centre line. A centre Y of 5 and a
        /// height of 2 give a top of 4.
        /// </summary>
        private void OnAlignHorizontalCentersAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double centerY = (primarySelection.Shape as NodeShape).AbsoluteBoundingBox.Center.Y;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Location = new PointD(nodeShape.Location.X, centerY - nodeShape.Size.Height / 2.0);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Puts each node's centre on the primary's vertical centre line. A centre X of 6 and a
        /// width of 4 give X = 4.
        /// </summary>
        private void OnAlignVerticalCentersAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double centerX = (primarySelection.Shape as NodeShape).AbsoluteBoundingBox.Center.X;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Location = new PointD(centerX - nodeShape.Size.Width / 2.0, nodeShape.Location.Y);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copies only the primary shape's width; each node keeps its own height.
        /// </summary>
        private void OnMakeSameWidthAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double width = (primarySelection.Shape as NodeShape).Size.Width;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Size = new SizeD(width, nodeShape.Size.Height);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copies only the primary shape's height; each node keeps its own width.
        /// </summary>
        private void OnMakeSameHeightAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                double height = (primarySelection.Shape as NodeShape).Size.Height;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Size = new SizeD(nodeShape.Size.Width, height);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copies the primary shape's whole size to every selected node, the primary included.
        /// </summary>
        private void OnMakeSameSizeAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                SizeD size = (primarySelection.Shape as NodeShape).Size;
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            nodeShape.Size = size;
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Rounds each selected node's size up to whole grid cells. With width 1.3 and grid 0.25,
        /// Ceiling(5.2) = 6 cells, giving 1.5. Sizes already on the grid stay the same. The primary
        /// selection only has to be a NodeShape for the command to run.
        /// </summary>
        private void OnSizeToGridAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            if (primarySelection != null && primarySelection.Shape is NodeShape)
            {
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    foreach (object shape in this.CurrentSelection)
                    {
                        if (shape is NodeShape)
                        {
                            NodeShape nodeShape = shape as NodeShape;
                            SizeD size = nodeShape.Size;
                            // The grid size is read from the current diagram for each node, so
                            // every node is rounded to the same grid.
                            double gridSize = this.CurrentDocView.CurrentDiagram.GridSize;
                            size.Width = Math.Ceiling(size.Width / gridSize) * gridSize;
                            size.Height = Math.Ceiling(size.Height / gridSize) * gridSize;
                            nodeShape.Size = size;
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Orders shapes by the Y of their centres for the vertical spacing commands. Centres
        /// closer than 1e-10 count as equal, and null arguments throw.
        /// </summary>
        internal sealed class VertNodeShapeComparer : Comparer<NodeShape>
        {
            public override int Compare(NodeShape shape1, NodeShape shape2)
            {
                if (shape1 == null)
                {
                    throw new ArgumentNullException("shape1");
                }
                if (shape2 == null)
                {
                    throw new ArgumentNullException("shape2");
                }

                double x1, x2;
                x1 = shape1.AbsoluteBounds.Center.Y;
                x2 = shape2.AbsoluteBounds.Center.Y;
                if (Math.Abs(x2 - x1) < 1e-10)
                {
                    return 0;
                }
                if (x1 < x2)
                {
                    return -1;
                }
                return 1;
            }
        }

        /// <summary>
        /// Orders shapes by the X of their centres, with the same tolerance and the same null
        /// handling as the vertical comparer.
        /// </summary>
        internal sealed class HorzNodeShapeComparer : Comparer<NodeShape>
        {
            public override int Compare(NodeShape shape1, NodeShape shape2)
            {
                if (shape1 == null)
                {
                    throw new ArgumentNullException("shape1");
                }
                if (shape2 == null)
                {
                    throw new ArgumentNullException("shape2");
                }

                double x1, x2;
                x1 = shape1.AbsoluteBounds.Center.X;
                x2 = shape2.AbsoluteBounds.Center.X;
                if (Math.Abs(x2 - x1) < 1e-10)
                {
                    return 0;
                }
                if (x1 < x2)
                {
                    return -1;
                }
                return 1;
            }
        }

        /// <summary>
        /// Closes horizontal gaps. Shapes are sorted by centre X, and from the second on each left
        /// edge is set to the right edge of the shape before it. The earlier shape has already
        /// moved, so widths 2 and 3 starting at X 0 put the second at 2 and the third at 5. The
        /// leftmost shape does not move.
        /// </summary>
        private void OnHorizSpaceConcatenateAction(object sender, EventArgs e)
        {
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new HorzNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                for (int i = 1; i < selectedNodesList.Count; i++)
                {
                    RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                    nodeLocation.X = selectedNodesList[i - 1].AbsoluteBoundingBox.Right;
                    selectedNodesList[i].AbsoluteBounds = nodeLocation;
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Moves every other node toward the primary by one grid step for each position between
        /// them. With the primary at sorted index 2 and a grid of 0.5, the node at index 0 moves
        /// right by 1.0 and the one at index 4 moves left by 1.0.
        /// </summary>
        private void OnHorizSpaceDecreaseAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new HorzNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                // IndexOf gives -1 when the primary item is not among the selected nodes. In that
                // case every node is moved by its distance from index -1.
                int primaryNodeIndex = selectedNodesList.IndexOf(primarySelection.Shape as NodeShape);

                for (int i = 0; i < selectedNodesList.Count; i++)
                {
                    if (i != primaryNodeIndex)
                    {
                        RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                        // The step comes from each node's parent shape, so nodes with different
                        // parents can move by different amounts.
                        nodeLocation.X += selectedNodesList[i].ParentShape.GridSize * (primaryNodeIndex - i);
                        selectedNodesList[i].AbsoluteBounds = nodeLocation;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// The reverse of decrease. The offset is grid × (i − primaryIndex), so nodes move away
        /// from the primary, one step per position.
        /// </summary>
        private void OnHorizSpaceIncreaseAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new HorzNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                int primaryNodeIndex = selectedNodesList.IndexOf(primarySelection.Shape as NodeShape);

                for (int i = 0; i < selectedNodesList.Count; i++)
                {
                    if (i != primaryNodeIndex)
                    {
                        RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                        nodeLocation.X += selectedNodesList[i].ParentShape.GridSize * (i - primaryNodeIndex);
                        selectedNodesList[i].AbsoluteBounds = nodeLocation;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Spaces centres evenly between the leftmost and rightmost shapes, which stay where they
        /// are. Centres at 0 and 9 with four shapes give a step of 3, so the inner shapes get
        /// centres 3 and 6. With a single shape the divisor is 0, but the loop body never runs.
        /// </summary>
        private void OnHorizSpaceMakeEqualAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new HorzNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                double firstNodeXCenter = selectedNodesList[0].AbsoluteBounds.Center.X;
                double lastNodeXCenter = selectedNodesList[selectedNodesList.Count - 1].AbsoluteBounds.Center.X;
                double spaceBetweenNodes = (lastNodeXCenter - firstNodeXCenter) / (selectedNodesList.Count - 1);

                for (int i = 1; i < selectedNodesList.Count - 1; i++)
                {
                    RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                    nodeLocation.X = firstNodeXCenter + spaceBetweenNodes * i - nodeLocation.Width / 2.0;
                    // Only X changes. The node's centre lands on firstCentre + step × i, and its
                    // width and Y stay the same.
                    selectedNodesList[i].AbsoluteBounds = nodeLocation;
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Vertical version of concatenate. Shapes sorted by centre Y get their top edge set to the
        /// bottom of the shape above.
        /// </summary>
        private void OnVertSpaceConcatenateAction(object sender, EventArgs e)
        {
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new VertNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                for (int i = 1; i < selectedNodesList.Count; i++)
                {
                    RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                    nodeLocation.Y = selectedNodesList[i - 1].AbsoluteBoundingBox.Bottom;
                    selectedNodesList[i].AbsoluteBounds = nodeLocation;
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Vertical version of decrease, moving nodes toward the primary in Y by one grid step per
        /// position.
        /// </summary>
        private void OnVertSpaceDecreaseAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new VertNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                int primaryNodeIndex = selectedNodesList.IndexOf(primarySelection.Shape as NodeShape);

                for (int i = 0; i < selectedNodesList.Count; i++)
                {
                    if (i != primaryNodeIndex)
                    {
                        RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                        nodeLocation.Y += selectedNodesList[i].ParentShape.GridSize * (primaryNodeIndex - i);
                        selectedNodesList[i].AbsoluteBounds = nodeLocation;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Vertical version of increase, moving nodes away from the primary in Y.
        /// </summary>
        private void OnVertSpaceIncreaseAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new VertNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                int primaryNodeIndex = selectedNodesList.IndexOf(primarySelection.Shape as NodeShape);

                for (int i = 0; i < selectedNodesList.Count; i++)
                {
                    if (i != primaryNodeIndex)
                    {
                        RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                        nodeLocation.Y += selectedNodesList[i].ParentShape.GridSize * (i - primaryNodeIndex);
                        selectedNodesList[i].AbsoluteBounds = nodeLocation;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Vertical version of make-equal. Centres are spaced evenly in Y between the topmost and
        /// bottommost shapes.
        /// </summary>
        private void OnVertSpaceMakeEqualAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            List<NodeShape> selectedNodesList = new List<NodeShape>();

            foreach (object shape in this.CurrentSelection)
            {
                if (shape is NodeShape)
                {
                    selectedNodesList.Add(shape as NodeShape);
                }
            }
            selectedNodesList.Sort(new VertNodeShapeComparer());

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                double firstNodeYCenter = selectedNodesList[0].AbsoluteBounds.Center.Y;
                double lastNodeYCenter = selectedNodesList[selectedNodesList.Count - 1].AbsoluteBounds.Center.Y;
                double spaceBetweenNodes = (lastNodeYCenter - firstNodeYCenter) / (selectedNodesList.Count - 1);

                for (int i = 1; i < selectedNodesList.Count - 1; i++)
                {
                    RectangleD nodeLocation = selectedNodesList[i].AbsoluteBounds;
                    nodeLocation.Y = firstNodeYCenter + spaceBetweenNodes * i - nodeLocation.Height / 2.0;
                    selectedNodesList[i].AbsoluteBounds = nodeLocation;
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Moves the whole selection horizontally by the distance that brings the primary item's
        /// centre to the centre of the visible view. With the view centre at X 10 and the primary
        /// centre at 4, every node shifts by +6, and relative positions stay the same.
        /// </summary>
        private void OnCenterHorizontallyAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            PointD primarySelectionCenter = primarySelection.AbsoluteBoundingBox.Center;
            PointD diagramCenter = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.ViewBounds.Center;
            PointD distanceToCenter = new PointD(diagramCenter.X - primarySelectionCenter.X, 0);

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                foreach (object shape in this.CurrentSelection)
                {
                    if (shape is NodeShape)
                    {
                        NodeShape nodeShape = shape as NodeShape;
                        RectangleD nodeShapeBounds = nodeShape.AbsoluteBounds;
                        nodeShapeBounds.Offset(distanceToCenter);
                        nodeShape.AbsoluteBounds = nodeShapeBounds;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Same as centring horizontally, but only Y changes.
        /// </summary>
        private void OnCenterVerticallyAction(object sender, EventArgs e)
        {
            DiagramItem primarySelection = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.Selection.PrimaryItem;
            PointD primarySelectionCenter = primarySelection.AbsoluteBoundingBox.Center;
            PointD diagramCenter = this.CurrentDocView.CurrentDiagram.ActiveDiagramView.DiagramClientView.ViewBounds.Center;
            PointD distanceToCenter = new PointD(0, diagramCenter.Y - primarySelectionCenter.Y);

            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                foreach (object shape in this.CurrentSelection)
                {
                    if (shape is NodeShape)
                    {
                        NodeShape nodeShape = shape as NodeShape;
                        RectangleD nodeShapeBounds = nodeShape.AbsoluteBounds;
                        nodeShapeBounds.Offset(distanceToCenter);
                        nodeShape.AbsoluteBounds = nodeShapeBounds;
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Moves each selected node to the end of its parent's NestedChildShapes list, then marks
        /// the diagram for renumbering and renumbers it so the new order takes effect. Nodes are
        /// handled in selection order, so the last one handled ends up last.
        /// </summary>
        private void OnBringToFrontAction(object sender, EventArgs e)
        {
            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                foreach (object shape in this.CurrentSelection)
                {
                    if (shape is NodeShape)
                    {
                        NodeShape nodeShape = shape as NodeShape;
                        nodeShape.ParentShape.NestedChildShapes.Move(nodeShape, nodeShape.ParentShape.NestedChildShapes.Count - 1);
                        nodeShape.Invalidate();
                    }
                }
                this.CurrentDocView.CurrentDiagram.NeedsRenumber = true;
                this.CurrentDocView.CurrentDiagram.Renumber();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Moves each node to index 0. Because nodes are handled in selection order, the last one
        /// handled ends up first.
        /// </summary>
        private void OnSendToBackAction(object sender, EventArgs e)
        {
            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
            {
                foreach (object shape in this.CurrentSelection)
                {
                    if (shape is NodeShape)
                    {
                        NodeShape nodeShape = shape as NodeShape;
                        nodeShape.ParentShape.NestedChildShapes.Move(nodeShape, 0);
                        nodeShape.Invalidate();
                    }
                }
                this.CurrentDocView.CurrentDiagram.NeedsRenumber = true;
                this.CurrentDocView.CurrentDiagram.Renumber();
                transaction.Commit();
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// The base commands are gathered first. GetCustomMenuCommands appends to that same list
        /// and looks up the base ValidateModel command in it.
        /// </summary>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            IList<MenuCommand> commands = base.GetMenuCommands();
            commands = this.GetCustomMenuCommands(commands);

            return commands;
        }

        /// <summary>
        /// Deletion is tried in a fixed order. First the object explorer may handle it. Then
        /// selected properties mapped to columns get a three-way prompt. Anything else gets a plain
        /// confirmation.
        /// </summary>
        protected override void ProcessOnMenuDeleteCommand()
        {
            bool isPropertyDeleted = this.ModellingPackage.ModelObjectExplorerToolWindow.OnDelete();
            if (isPropertyDeleted)
            {
                return;
            }

            Dictionary<Property, MetaPrimitiveMember> selectedMappedProperties = GetMappedPropertiesFromCurrentSelection();
            if (selectedMappedProperties.Any())
            {
                HandlePropertiesDeletion(selectedMappedProperties);
            }
            else
            {
                HandleDeletion();
            }
        }

        /// <summary>
        /// Collects selected properties whose meta member is a primitive member mapped to a table
        /// column, keyed by the diagram property. A property whose meta member is not primitive is
        /// passed to IsMappedToTableColumn as null.
        /// </summary>
        private Dictionary<Property, MetaPrimitiveMember> GetMappedPropertiesFromCurrentSelection()
        {
            Dictionary<Property, MetaPrimitiveMember> selectedMappedProperties = new Dictionary<Property, MetaPrimitiveMember>();
            foreach (var currentSelectionItem in this.CurrentSelection)
            {
                var currentSelectedProperty = currentSelectionItem as Property;
                if (currentSelectedProperty != null)
                {
                    var currentSelectedModelElement = CurrentEntityDiagramsDocData.DslBridge.GetMetaMemberForProperty(currentSelectedProperty);
                    var currentSelectedPrimitiveProperty = currentSelectedModelElement as MetaPrimitiveMember;
                    if (MetadataWorker.IsMappedToTableColumn(currentSelectedPrimitiveProperty))
                    {
                        selectedMappedProperties.Add(currentSelectedProperty, currentSelectedPrimitiveProperty);
                    }
                }
            }

            return selectedMappedProperties;
        }

        private void HandlePropertiesDeletion(Dictionary<Property, MetaPrimitiveMember> selectedMappedProperties)
        {
            // Also returns without deleting when any mapped member has no Column. The
            // single-property prompt below reads Column.Name.
            if (selectedMappedProperties == null || !selectedMappedProperties.Any() || selectedMappedProperties.Any(p => p.Value.Column == null))
            {
                return;
            }
            const string deletionMessageTitle = "Confirm Deletion";
            string deletionMessage = "Do you want to delete the Columns associated with the selected properties along with the properties?";
            // One property gets a message naming its column and property. Several properties get
            // the generic message.
            if (selectedMappedProperties.Count == 1)
            {
                var primitiveMember = selectedMappedProperties.First().Value;
                deletionMessage = string.Format("Do you want to delete the '{0}' column along with its associated '{1}' property?", primitiveMember.Column.Name, primitiveMember.PropertyName);
            }

            var dialogResult = UIHelper.ShowConfirmationDialog(deletionMessage, deletionMessageTitle, MessageBoxButton.YesNoCancel);
            // Yes marks each property so its column is deleted along with it and then deletes. No
            // deletes the properties only. Any other answer deletes nothing.
            if (MessageBoxResult.Yes == dialogResult)
            {
                foreach (var property in selectedMappedProperties)
                {
                    property.Key.ShouldDeleteColumnAlongWithTheProperty = true;
                }
                base.ProcessOnMenuDeleteCommand();
            }
            else if (MessageBoxResult.No == dialogResult)
            {
                base.ProcessOnMenuDeleteCommand();
            }
        }

        private void HandleDeletion()
        {
            const string deletionMessageTitle = "Confirm Deletion";
            string deletionMessage = @"Are you sure you want to delete this element?";
            // The selection count changes only the wording. Only a Yes answer deletes.
            if (CurrentSelection.Count > 1)
            {
                deletionMessage = @"Are you sure you want to delete these elements?";
            }

            var dialogResult = UIHelper.ShowConfirmationDialog(deletionMessage, deletionMessageTitle);

            if (MessageBoxResult.Yes == dialogResult)
            {
                base.ProcessOnMenuDeleteCommand();
            }
        }

        /// <summary>
        /// Runs the base status first and then hides editing when a single implemented property is
        /// selected, overriding whatever the base set.
        /// </summary>
        protected override void ProcessOnStatusEditCompartmentItemCommand(MenuCommand command)
        {
            base.ProcessOnStatusEditCompartmentItemCommand(command);
            if (command != null)
            {
                if (this.CurrentSelection.Count == 1)
                {
                    ModelElement element = this.GetFirstSelectedModelElement();
                    if (element is ImplementedProperty)
                    {
                        command.Enabled = command.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Likewise hides delete for a single navigational or implemented property.
        /// Multi-selections keep the base status.
        /// </summary>
        protected override void ProcessOnStatusDeleteCommand(MenuCommand command)
        {
            base.ProcessOnStatusDeleteCommand(command);
            if (command != null)
            {
                if (this.CurrentSelection.Count == 1)
                {
                    ModelElement element = this.GetFirstSelectedModelElement();
                    if (element is NavigationalProperty || element is ImplementedProperty)
                    {
                        command.Enabled = command.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the base validate command hidden. Validation is reached through ValidateModel,
        /// which the custom validate command forwards to.
        /// </summary>
        internal override void OnStatusValidate(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            menu.Enabled = menu.Visible = false;
        }

        /// <summary>
        /// ValidateModel is offered only when the first selected element is the DomainModel.
        /// </summary>
        internal override void OnStatusValidateModel(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (this.GetFirstSelectedModelElement() is DomainModel)
            {
                menu.Enabled = menu.Visible = true;
            }
            else
            {
                menu.Enabled = menu.Visible = false;
            }
        }

        /// <summary>
        /// Collapse all, expand all and select all share this status. They are shown when a diagram
        /// is selected and the doc view has a current diagram.
        /// </summary>
        private void OnCollapseAllStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu != null)
            {
                menu.Enabled = menu.Visible = this.IsEntityDiagramSelected();
            }
        }

        private void OnModelSettingsStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu != null)
            {
                bool enabledStatus = this.IsEntityDiagramSelected();
                menu.Enabled = enabledStatus;
                menu.Visible = enabledStatus;
            }
        }

        /// <summary>
        /// Update class from database is offered only for a selected DomainClass.
        /// </summary>
        private void OnUpdateClassFromDatabaseStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            if (element is DomainClass)
            {
                menu.Enabled = menu.Visible = true;
            }
            else
            {
                menu.Enabled = menu.Visible = false;
            }
        }

        /// <summary>
        /// Refactoring is offered for a selected class, or whenever a diagram is selected.
        /// </summary>
        private void OnRefactorClassesStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            bool enabled = false;
            if (element is DomainClass)
            {
                enabled = true;
            }
            else if (this.IsEntityDiagramSelected())
            {
                enabled = true;
            }
            menu.Enabled = menu.Visible = enabled;
        }

        private void OnCollapseAllAction(object sender, EventArgs e)
        {
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null)
            {
                diagram.CollapseAllShapes();
            }
        }

        private void OnExpandAllAction(object sender, EventArgs e)
        {
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null)
            {
                diagram.ExpandAllShapes();
            }
        }

        /// <summary>
        /// Runs the base select-all inside a store transaction, so any store changes it makes are
        /// committed together.
        /// </summary>
        private void OnSelectAllAction(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null && menu != null)
            {
                using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                {
                    this.ProcessOnMenuSelectAllCommand();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Sets ServiceLocator.ServiceProvider before the settings action runs. The dialog opens
        /// only while an entity diagram is shown.
        /// </summary>
        private void OnModelSettingsAction(object sender, EventArgs e)
        {
            ServiceLocator.ServiceProvider = this.ServiceProvider;
            DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;

            MenuCommand menu = sender as MenuCommand;
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null && menu != null)
            {
                DomainModelHelper.OnModelSettingsAction(this.ServiceProvider, domainModel);
            }
        }

        /// <summary>
        /// Schema update works on the document's root DomainModel. If the root is of another type,
        /// nothing happens.
        /// </summary>
        private void OnUpdateDatabaseFromModelAction(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;
            if (menu != null && domainModel != null)
            {

                DomainModelHelper.UpdateModelSchema(this.ServiceProvider, domainModel);

            }
        }

        private void OnUpdateModelFromDatabaseAction(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;
            if (menu != null && domainModel != null)
            {
                DomainModelHelper.UpdateFromDatabase(this.ServiceProvider, domainModel);
            }
        }

        /// <summary>
        /// Hands the selected class to the helper so only that class is updated from the database.
        /// </summary>
        private void OnUpdateClassFromDatabaseAction(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;
            ModelElement element = this.GetFirstSelectedModelElement();
            if (menu != null && domainModel != null && element is DomainType)
            {
                DomainModelHelper.UpdateFromDatabase(this.ServiceProvider, domainModel, element as DomainClass);
            }
        }

        /// <summary>
        /// Passes the persistent types of the selected classes, or null when none are selected,
        /// together with a callback that validates a metadata container against the current model.
        /// </summary>
        private void OnRefactorMetadataAction(object sender, EventArgs e)
        {
            IList<MetaItem> selectedClasses = this.GetAllSelectedPersistentTypes();
            DomainModelHelper.ShowBatchOperationDialog(this.DomainModel, selectedClasses, this.ExecuteValidationOnMetadataContainer);
        }

        /// <summary>
        /// Removes a shape from this diagram only when its model element also has another
        /// presentation, so no element loses its last shape. Shapes without a model element are
        /// kept. The schema explorer is refreshed after the commit.
        /// </summary>
        private void OnDeleteFromDiagramAction(object sender, EventArgs e)
        {
            EntityDiagramsDiagram diagram = ((DiagramDocView)this.CurrentEntityDiagramsDocView).CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null)
            {
                // Only delete shapes whose elements are also shown on other diagrams
                IList<ShapeElement> selectedShapes = this.GetAllSelectedShapeElements();
                if (selectedShapes.Count > 0)
                {
                    using (Transaction transaction = diagram.Store.TransactionManager.BeginTransaction())
                    {
                        foreach (ShapeElement shape in selectedShapes)
                        {
                            if (shape.ModelElement != null)
                            {
                                LinkedElementCollection<PresentationElement> presentation = PresentationViewsSubject.GetPresentation(shape.ModelElement);
                                if (presentation.Count > 1)
                                {
                                    shape.Delete();
                                }
                            }
                        }
                        transaction.Commit();
                        this.DomainModel.Bridge.RefreshSchemaExplorer();
                    }
                }
            }
        }

        /// <summary>
        /// Enabled when at least one selected class, interface or comment has more than one
        /// presentation. That is the same rule the action applies to each shape.
        /// </summary>
        private void OnDeleteFromDiagramStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            bool isMenuVisible = false;
            foreach (ModelElement element in this.GetAllSelectedModelElements())
            {
                if (element is DomainClass || element is Interface || element is Comment)
                {
                    if (PresentationViewsSubject.GetPresentation(element).Count > 1)
                    {
                        isMenuVisible = true;
                        break;
                    }
                }
            }
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        /// <summary>
        /// Returns null when the document has no DomainModel. Otherwise it asks the model to
        /// validate the container through its bridge.
        /// </summary>
        private OpenAccess.Metadata.IValidationResult ExecuteValidationOnMetadataContainer(MetadataContainer container)
        {
            if (this.DomainModel == null)
            {
                return null;
            }
            return this.DomainModel.GetValidationResult(this.DomainModel.Bridge, container);
        }

        /// <summary>
        /// Maps each selected DomainClass to its persistent type through the bridge. Returns null,
        /// not an empty list, when there is no bridge or no class is selected.
        /// </summary>
        private IList<MetaItem> GetAllSelectedPersistentTypes()
        {
            if (this.DomainModel == null || this.DomainModel.Bridge == null)
            {
                return null;
            }
            IList<MetaItem> selectedClasses = new List<MetaItem>();
            DslBridge bridge = this.DomainModel.Bridge;
            IList<ModelElement> selectedShapes = this.GetAllSelectedModelElements();

            foreach (var selectedShape in selectedShapes)
            {
                var domainClass = selectedShape as DomainClass;
                if (domainClass != null)
                {
                    MetaPersistentType type = bridge.GetPersistentTypeForClass(domainClass);

                    selectedClasses.Add(type);
                }
            }

            if (selectedClasses.Count == 0)
            {
                return null;
            }

            return selectedClasses;
        }

        /// <summary>
        /// Turns the selection into model elements. A shape contributes its ModelElement as is, a
        /// bare model element is added directly, and other objects are skipped.
        /// </summary>
        private IList<ModelElement> GetAllSelectedModelElements()
        {
            IList<ModelElement> selection = new List<ModelElement>();
            ModelElement modelElement = null;
            foreach (object shape in this.CurrentSelection)
            {
                ShapeElement shapeElement = shape as ShapeElement;
                if (shapeElement != null)
                {
                    modelElement = shapeElement.ModelElement;
                    selection.Add(modelElement);
                }
                else
                {
                    modelElement = shape as ModelElement;
                    if (modelElement != null)
                    {
                        selection.Add(modelElement);
                    }
                }
            }
            return selection;
        }

        /// <summary>
        /// Keeps only the ShapeElement items, in selection order.
        /// </summary>
        private IList<ShapeElement> GetAllSelectedShapeElements()
        {
            IList<ShapeElement> selection = new List<ShapeElement>();
            foreach (object shape in this.CurrentSelection)
            {
                ShapeElement shapeElement = shape as ShapeElement;
                if (shapeElement != null)
                {
                    selection.Add(shapeElement);
                }
            }
            return selection;
        }

        /// <summary>
        /// Toggles every class shape whose persistent type maps to a database view. Each shape
        /// receives the flag's value before the flip. Then the flag is inverted, shown as the check
        /// mark, and the diagram is laid out again.
        /// </summary>
        private void OnHideViewsAction(object sender, EventArgs e)
        {
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            foreach (ShapeElement shape in diagram.NestedChildShapes)
            {
                if (shape is ClassShape)
                {
                    DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;
                    ClassShape classShape = shape as ClassShape;
                    if (classShape.TypedModelElement != null)
                    {
                        OpenAccess.Metadata.Relational.MetaTable metaTable = domainModel.Bridge.GetPersistentTypeForClass(classShape.TypedModelElement).Table;

                        if (metaTable is OpenAccess.Metadata.Relational.MetaView)
                        {
                            // All view shapes get the same value, so they switch together.
                            classShape.SetShowHideState(viewsAreHidden);
                        }
                    }
                }
            }
            viewsAreHidden = !viewsAreHidden;
            (sender as MenuCommand).Checked = viewsAreHidden;
            diagram.AutoLayoutDiagram();
        }
        /// <summary>
        /// When isStateLoaded is set, rebuilds the flag from the view shapes: it becomes true when
        /// a view shape is not visible. With several view shapes the last one visited decides. The
        /// check mark then mirrors the flag.
        /// </summary>
        private void OnHideViewsStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (isStateLoaded)
            {
                EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
                foreach (ShapeElement shape in diagram.NestedChildShapes)
                {
                    if (shape is ClassShape)
                    {
                        DomainModel domainModel = this.CurrentDocData.RootElement as DomainModel;
                        ClassShape classShape = shape as ClassShape;
                        if (classShape.TypedModelElement != null)
                        {
                            OpenAccess.Metadata.Relational.MetaTable metaTable = domainModel.Bridge.GetPersistentTypeForClass(classShape.TypedModelElement).Table;

                            if (metaTable is OpenAccess.Metadata.Relational.MetaView)
                            {
                                // Each view shape overwrites the flag, so only the last one
                                // counts.
                                this.viewsAreHidden = !classShape.IsVisible;
                            }
                        }
                    }
                }
            }
            if (menu != null)
            {
                menu.Checked = this.viewsAreHidden;
            }
        }

        /// <summary>
        /// Print opens the base print preview.
        /// </summary>
        private void OnPrintAction(object sender, EventArgs e)
        {
            this.ProcessOnMenuPrintPreviewCommand();
        }
        #endregion

        #region Get Model Elements

        /// <summary>
        /// Returns the item at the given position in enumeration order, or null when the selection
        /// has fewer items. Index 0 with an empty selection gives null.
        /// </summary>
        private object GetSelectedObject(int index)
        {
            if (this.CurrentSelection.Count < index + 1)
            {
                return null;
            }

            int i = 0;
            foreach (object shape in this.CurrentSelection)
            {
                if (i == index)
                {
                    return shape;
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Looks only at the first selected item. A shape yields its model element, a model element
        /// is returned itself, and anything else yields null without looking further. An empty
        /// selection also gives null.
        /// </summary>
        private ModelElement GetFirstSelectedModelElement()
        {
            ModelElement selection = null;
            foreach (object shape in this.CurrentSelection)
            {
                if (shape is ShapeElement)
                {
                    selection = (shape as ShapeElement).ModelElement;
                    break;
                }
                else if (shape is ModelElement)
                {
                    selection = shape as ModelElement;
                    break;
                }
                break;
            }
            return selection;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds the element group for copy and cut and, when it is not empty, puts its prototype
        /// on the clipboard. The group is returned through the out parameter so that cut can delete
        /// the same elements.
        /// </summary>
        private void SetDataObject(out ElementGroup elementGroup)
        {
            Diagram diagram = this.CurrentDocView.CurrentDiagram;

            elementGroup = new ElementGroup(diagram.Partition);
            // With a single selected property, only properties of the same owning type are copied,
            // in selection order. Other items in the selection are ignored.
            Property selectedProperty = this.SingleSelection as Property;
            if (selectedProperty != null)
            {
                // Copy the properties only, preserving the relative order in which they were selected. If
                // we select non-property items or multiple properties of type other than the selected
                // property, those are ignored.
                foreach (object shape in this.CurrentSelection)
                {
                    Property selectedItem = shape as Property;
                    if (selectedItem != null && selectedItem.DomainType == selectedProperty.DomainType)
                    {
                        elementGroup.Add(selectedItem);
                    }
                }
            }
            else
            {
                // We're copying some other type than properties, or multiple items of mixed type. Generate
                // the element graph, including all of the relevant relationships.
                foreach (object shape in this.CurrentSelection)
                {
                    if (shape is ShapeElement)
                    {
                        ShapeElement shapeElement = shape as ShapeElement;
                        if (shapeElement.ModelElement != null && shapeElement.ModelElement is NamedElement)
                        {
                            elementGroup.AddGraph(shapeElement.ModelElement, true);
                        }
                    }
                    else if (shape is Comment)
                    {
                        // Comments selected directly, not through a shape, are added on their own
                        // rather than as a graph.
                        elementGroup.Add(shape as ModelElement);
                    }
                }
            }

            if (elementGroup.ModelElements.Count != 0)
            {
                System.Windows.Forms.DataObject dataObject = new System.Windows.Forms.DataObject();
                dataObject.SetData(elementGroup.CreatePrototype());
                // Passing false for copy means the data is not kept on the clipboard after the
                // process exits. The call retries up to 10 times, 50 ms apart, while the clipboard
                // is busy.
                System.Windows.Forms.Clipboard.SetDataObject(dataObject, false, 10, 50);
            }
        }

        /// <summary>
        /// Reports whether every selected item is a shape of a named element (shapesSelected), and
        /// whether every item is a Comment of a single runtime type (nonShapesSelected). Both start
        /// true and any failing item sets them false, so an empty selection leaves both true.
        /// </summary>
        private void SetSelectedShapes(out bool shapesSelected, out bool nonShapesSelected)
        {
            object lastSelectedItem = null;
            shapesSelected = true;
            nonShapesSelected = true;
            foreach (object shape in this.CurrentSelection)
            {
                if (shape is Diagram || !(shape is ShapeElement) || !((shape as ShapeElement).ModelElement is NamedElement))
                {
                    shapesSelected = false;
                }
                if (lastSelectedItem == null)
                {
                    lastSelectedItem = shape;
                }

                if (shape.GetType() != lastSelectedItem.GetType() || !(shape is Comment))
                {
                    nonShapesSelected = false;
                }
                else
                {
                    lastSelectedItem = shape;
                }
            }
        }

        /// <summary>
        /// Maps the three domain class IDs that paste, cut and the clipboard check handle
        /// specially. Every other ID gives null.
        /// </summary>
        private Type GetElementType(Guid domainClassId)
        {
            if (domainClassId == Property.DomainClassId)
            {
                return typeof(Property);
            }
            else if (domainClassId == Interface.DomainClassId)
            {
                return typeof(Interface);
            }
            else if (domainClassId == DomainClass.DomainClassId)
            {
                return typeof(DomainClass);
            }
            return null;
        }

        private PointF GetMergePointF()
        {
            return PointD.ToPointF(this.GetMergePoint());
        }

        /// <summary>
        /// Uses the location of the first selected shape's bounding box. With no shape selected,
        /// the merge point is the origin.
        /// </summary>
        private PointD GetMergePoint()
        {
            PointD mergePoint = new PointD(0, 0);
            foreach (object selectedItem in this.CurrentSelection)
            {
                ShapeElement shape = selectedItem as ShapeElement;
                if (shape != null)
                {
                    mergePoint = shape.AbsoluteBoundingBox.Location;
                    break;
                }
            }
            return mergePoint;
        }
        #endregion

        #region Context Menu Commands

        /// <summary>
        /// Shows the mapping details window when the package provides one; otherwise the command
        /// does nothing.
        /// </summary>
        internal virtual void OnMappingDetailsEditor(object sender, EventArgs e)
        {
            ModelMappingDetailsToolWindow window = this.ModelMappingDetailsToolWindow;
            if (window != null)
            {
                window.Show();
            }
        }

        internal virtual void OnModelSchemaExplorer(object sender, EventArgs e)
        {
            ModelSchemaExplorerToolWindow window = this.ModelSchemaExplorerToolWindow;
            if (window != null)
            {
                window.Show();
            }
        }

        /// <summary>
        /// The object explorer is shown through its window frame, and only when that frame exists.
        /// </summary>
        internal virtual void OnModelObjectExplorer(object sender, EventArgs e)
        {
            ModelObjectExplorerToolWindow window = this.ModelObjectExplorerToolWindow;
            if (window != null)
            {
                if (window.Frame != null)
                {
                    window.Frame.Show();
                }
            }
        }

        #endregion

        #region Statuses
        /// <summary>
        /// Unlike IsDiagramSelected, accepts any current diagram, not only an entity diagram.
        /// </summary>
        private bool IsEntityDiagramSelected()
        {
            return base.IsDiagramSelected() && this.CurrentDocView.CurrentDiagram != null;
        }

        /// <summary>
        /// Finds the properties compartment for the primary selected item. A class or interface
        /// shape gives its properties compartment, and a list compartment is returned only when its
        /// default creation class is Property. Anything else gives null.
        /// </summary>
        internal ElementListCompartment GetSelectedPropertiesCompartment()
        {
            EntityDiagramsDiagram diagram = this.CurrentDocView.CurrentDiagram as EntityDiagramsDiagram;
            if (diagram != null && diagram.ActiveDiagramView != null)
            {
                DiagramClientView diagramClientView = diagram.ActiveDiagramView.DiagramClientView;
                if (diagramClientView != null)
                {
                    ClassShape classShape = diagramClientView.Selection.PrimaryItem.Shape as ClassShape;
                    if (classShape != null)
                    {
                        return classShape.PropertiesCompartment;
                    }

                    InterfaceShape interfaceShape = diagramClientView.Selection.PrimaryItem.Shape as InterfaceShape;
                    if (interfaceShape != null)
                    {
                        return interfaceShape.PropertiesCompartment;
                    }

                    ElementListCompartment listCompartment = diagramClientView.Selection.PrimaryItem.Shape as ElementListCompartment;
                    if (listCompartment != null)
                    {
                        Guid propertyClassId = Property.DomainClassId;
                        if (propertyClassId.Equals(listCompartment.DefaultCreationDomainClass.Id))
                        {
                            return listCompartment;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the compartment shape from the primary item, walking from a selected list
        /// compartment up to its parent shape. It then returns the properties compartment of a
        /// class or interface shape, or null.
        /// </summary>
        private ElementListCompartment GetSelectedCompartment(bool isPropertiesCompartment)
        {
            ElementListCompartment currentCompartment = null;
            EntityDiagramsDiagram entityDiagram = this.EntityDiagramsDiagram;
            if (entityDiagram != null && entityDiagram.ActiveDiagramView != null)
            {
                DiagramClientView diagramClientView = entityDiagram.ActiveDiagramView.DiagramClientView;
                if (diagramClientView == null)
                {
                    return currentCompartment;
                }
                //selected diagram item
                DiagramItem selectedDiagramItem = diagramClientView.Selection.PrimaryItem;

                //selected shape
                CompartmentShape compartmentShape = selectedDiagramItem.Shape as CompartmentShape;
                //compartment list item is select not ShapeField
                if (compartmentShape == null)
                {
                    ElementListCompartment selectedElementListCompartmentField = selectedDiagramItem.Shape as ElementListCompartment;
                    if (selectedElementListCompartmentField != null)
                    {
                        compartmentShape = selectedElementListCompartmentField.ParentShape as CompartmentShape;
                    }
                }
                if (compartmentShape != null)
                {
                    ClassShape classShape = compartmentShape as ClassShape;
                    if (classShape != null)
                    {
                        currentCompartment = classShape.PropertiesCompartment;
                    }
                    else
                    {
                        InterfaceShape interfaceShape = compartmentShape as InterfaceShape;
                        if (interfaceShape != null)
                        {
                            currentCompartment = interfaceShape.PropertiesCompartment;
                        }
                    }
                }
            }
            return currentCompartment;
        }

        /// <summary>
        /// True only when the primary selected class shape's persistent type uses horizontal
        /// inheritance. Any missing link in that chain gives false.
        /// </summary>
        private bool IsInheritanceStrategyHorizontal()
        {
            EntityDiagramsDiagram entityDiagram = this.EntityDiagramsDiagram;
            if (entityDiagram != null && entityDiagram.ActiveDiagramView != null)
            {
                DiagramClientView diagramClientView = entityDiagram.ActiveDiagramView.DiagramClientView;
                if (diagramClientView == null)
                {
                    return false;
                }

                CompartmentShape compartmentShape = diagramClientView.Selection.PrimaryItem.Shape as CompartmentShape;
                if (compartmentShape != null)
                {
                    ClassShape classShape = compartmentShape as ClassShape;
                    if (classShape != null)
                    {
                        DomainClass domainClass = classShape.TypedModelElement;
                        if (domainClass != null && this.EntityDiagramsDiagram.DomainModel != null)
                        {
                            DomainModel domainModel = this.EntityDiagramsDiagram.DomainModel;
                            if (domainModel.Bridge != null)
                            {
                                MetaPersistentType type = domainModel.Bridge.GetPersistentTypeForClass(domainClass);
                                if (type != null)
                                {
                                    return type.InheritanceStrategy == InheritanceStrategy.Horizontal;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether the clipboard holds an element group whose first proto element is of type
        /// T. Types are compared by simple name, and only property, interface and class prototypes
        /// can match.
        /// </summary>
        internal bool GetDataFromTheClipboard<T>() where T : class
        {
            if (System.Windows.Forms.Clipboard.ContainsData(ElementGroupPrototype.DefaultDataFormatName))
            {
                System.Windows.Forms.DataObject data = System.Windows.Forms.Clipboard.GetDataObject() as System.Windows.Forms.DataObject;
                ElementGroupPrototype prototype = data.GetData(ElementGroupPrototype.DefaultDataFormatName) as ElementGroupPrototype;
                if (prototype != null && prototype.ProtoElements.Count > 0)
                {
                    Type type = GetElementType(prototype.ProtoElements[0].DomainClassId);
                    if (type == null)
                    {
                        return false;
                    }

                    return type.Name == typeof(T).Name;
                }
            }

            return false;
        }
        #endregion

        #region Context Menu Actions
        /// <summary>
        /// Create Table is visible only for a class that has no table yet, and it is disabled under
        /// horizontal inheritance.
        /// </summary>
        internal void OnCreateTableStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            MetaPersistentType persType = GetSelectedPersistentType();
            if (persType != null)
            {
                bool isMenuVisible = persType != null && persType.Table == null;
                bool isMenuEnabled = persType.InheritanceStrategy != InheritanceStrategy.Horizontal;
                menu.Enabled = isMenuEnabled;
                menu.Visible = isMenuVisible;

            }
            else
            {
                menu.Enabled = menu.Visible = false;
            }
        }

        /// <summary>
        /// Creates or assigns the table for the selected type. For a class using Default or Flat
        /// inheritance whose base is not horizontal, the base chain is walked first. A base that
        /// already has a table only fills the type from it and opens the table editor. A base
        /// without a table becomes the type whose table is created.
        /// </summary>
        internal void OnCreateTableAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();
            if (element is DomainType)
            {
                DslBridge bridge = this.EntityDiagramsDiagram.DomainModel.Bridge;
                if (bridge != null)
                {
                    MetaPersistentType type = bridge.GetPersistentTypeForClass(element as DomainType);

                    var config = bridge.ModelSettings.BackendConfigurationSettings.BackendConfiguration;
                    if (type.InheritanceStrategy == InheritanceStrategy.Default ||
                        type.InheritanceStrategy == InheritanceStrategy.Flat)
                    {
                        var baseType = type.BaseType;
                        if (baseType != null &&
                            baseType.InheritanceStrategy != InheritanceStrategy.Horizontal)
                        {
                            // Climbs through Flat or Default bases, stops below a horizontal base,
                            // and takes one step onto a base with any other strategy before
                            // stopping. For C (Flat) derived from B (Flat) derived from A
                            // (Vertical), baseType starts as B and ends as A.
                            while (baseType.BaseType != null)
                            {
                                if (baseType.BaseType.InheritanceStrategy == InheritanceStrategy.Flat ||
                                    baseType.BaseType.InheritanceStrategy == InheritanceStrategy.Default)
                                {
                                    baseType = baseType.BaseType;
                                }
                                else if (baseType.BaseType.InheritanceStrategy == InheritanceStrategy.Horizontal)
                                {
                                    break;
                                }
                                else
                                {
                                    baseType = baseType.BaseType;
                                    break;
                                }
                            }

                            if (baseType.Table != null)
                            {
                                DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(type, baseType);
                                // Reuses the normal edit-table path with the same selection, then
                                // returns so no new table is created.
                                this.OnEditTableAction(null, null);
                                return;
                            }
                            else
                            {
                                type = baseType;
                            }
                        }
                    }

                    // The default mapped schema supplies a proposed relational model, and the
                    // matching type is found there by full name. If the schema, the model or the
                    // type is missing, nothing happens.
                    IDefaultMappedSchema defaultMappedSchema = this.GetDefaultMappedSchema(config);
                    if (defaultMappedSchema == null)
                    {
                        return;
                    }

                    MetadataContainer metaModel = defaultMappedSchema.DefaultRelationalModel;
                    if (metaModel == null)
                    {
                        return;
                    }

                    var selectedPersistantType = metaModel.PersistentTypes.FirstOrDefault(x => string.Equals(x.FullName, type.FullName));

                    if (selectedPersistantType != null)
                    {
                        ReadOnlyCollection<Exception> errors = defaultMappedSchema.GetErrors(selectedPersistantType);

                        // The table editor opens on the proposed table together with the schema's
                        // errors for that type. Changes are applied only when the dialog returns
                        // OK.
                        TableEditorController controller = new TableEditorController(selectedPersistantType.Table, bridge.Worker.Container, true, errors, selectedPersistantType.FullName);

                        if (controller.View.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {

                            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                            {
                                // A custom table is assigned to the type, its columns are matched
                                // to unmapped members, and flat-derived types get it as their root
                                // table. Choosing default mapping instead fills the type from the
                                // default model.
                                if (!controller.Table.UseDefaultMapping)
                                {
                                    type.Table = controller.Table;

                                    this.ResolveProperties(type);

                                    MetadataWorker.SetRootTableToFlatDeriveredTypes(type, type.Table);
                                }
                                else
                                {
                                    DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(type, metaModel);
                                }

                                type.UseDefaultMapping = controller.Table.UseDefaultMapping;

                                if (type.Table != null)
                                {
                                    // The table is added to the bridge's container only when no
                                    // table with the same full name is already there.
                                    var table = bridge.Worker.Container.Tables.FirstOrDefault(x => string.Equals(x.FullName, type.Table.FullName));
                                    if (table == null)
                                    {
                                        bridge.Worker.AddTable(type.Table);
                                    }
                                }
                                bridge.OnModelsChanged();
                                transaction.Commit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in columns for primitive members that have none. A column whose name equals the
        /// member's PropertyName, ignoring case, is tried first, then one matching its Name. A
        /// member with no match keeps a null column.
        /// </summary>
        private void ResolveProperties(MetaPersistentType type)
        {
            if (type == null || type.Table == null)
            {
                return;
            }

            IList<MetaColumn> tableColumns = type.Table.Columns.ToList();
            foreach (var member in type.Members)
            {
                var primitiveMember = member as MetaPrimitiveMember;
                if (primitiveMember != null && primitiveMember.Column == null)
                {
                    string columnName = primitiveMember.PropertyName;
                    MetaColumn column = tableColumns.FirstOrDefault(x => string.Equals(x.Name, columnName, StringComparison.InvariantCultureIgnoreCase));
                    if (column == null)
                    {
                        columnName = primitiveMember.Name;
                        column = tableColumns.FirstOrDefault(x => string.Equals(x.Name, columnName, StringComparison.InvariantCultureIgnoreCase));
                    }

                    primitiveMember.Column = column;
                }
            }
        }

        /// <summary>
        /// Builds default mapping settings from the model's metadata, the given backend
        /// configuration and the model file path, then asks the helper for the schema. Returns null
        /// without an entity diagram and its model.
        /// </summary>
        internal IDefaultMappedSchema GetDefaultMappedSchema(BackendConfiguration config)
        {
            if (this.EntityDiagramsDiagram == null || this.EntityDiagramsDiagram.DomainModel == null)
            {
                return null;
            }
            DomainModel model = this.EntityDiagramsDiagram.DomainModel;
            DefaultMappingSettings settings = DefaultMappingSettings.GetDefaultMappingSettings(model.OpenAccessMetadata, config, true, model.ModelFileFullName);
            return DefaultMappingHelper.GetDefaultMappedSchema(settings);
        }

        /// <summary>
        /// Edit Table requires a mapped table that is not a database view.
        /// </summary>
        internal void OnEditTableStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            MetaPersistentType persType = GetSelectedPersistentType();
            if (persType != null)
            {
                bool isMenuVisible = persType != null && persType.Table != null
                    && !(persType.Table is OpenAccess.Metadata.Relational.MetaView);
                menu.Enabled = menu.Visible = isMenuVisible;
            }
            else
                menu.Enabled = menu.Visible = false;
        }

        /// <summary>
        /// Unmap is visible for any class mapped to a table. It is disabled for a Default or Flat
        /// class whose base is not horizontal.
        /// </summary>
        internal void OnUnmapTableStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;

            MetaPersistentType persType = GetSelectedPersistentType();
            if (persType != null)
            {
                bool isMenuVisible = persType != null && persType.Table != null;
                menu.Visible = isMenuVisible;
                bool isMenuEnabled = true;
                if (persType.BaseType != null && persType.BaseType.InheritanceStrategy != InheritanceStrategy.Horizontal)
                {
                    if (persType.InheritanceStrategy == InheritanceStrategy.Default
                        || persType.InheritanceStrategy == InheritanceStrategy.Flat)
                    {
                        isMenuEnabled = false;
                    }
                }
                menu.Enabled = isMenuEnabled;
            }
            else
            {
                menu.Enabled = menu.Visible = false;
            }
        }

        /// <summary>
        /// After a successful edit, the table's UseDefaultMapping is spread through the inheritance
        /// chain and the bridge is told the models changed.
        /// </summary>
        internal void OnEditTableAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();

            if (element is DomainClass)
            {
                DomainModel domainModel = this.EntityDiagramsDiagram.ModelElement as DomainModel;
                if (domainModel != null)
                {
                    DslBridge bridge = domainModel.Bridge;
                    if (bridge != null)
                    {
                        MetaPersistentType type = bridge.GetPersistentTypeForClass(element as DomainClass);
                        var isTableEdited = DomainModelHelper.InvokeTableEditor(type.Table, null, false, bridge.MetaModel, bridge);
                        if (isTableEdited)
                        {
                            this.ChangeDefaultMappingForInheritanceChain(type, type.Table.UseDefaultMapping);
                            bridge.OnModelsChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A vertical type changes only itself. Otherwise the flag goes up through non-vertical
        /// bases and down through Flat or Default derived types. If B (Flat) derives from A (Flat)
        /// and C (Vertical) derives from B, editing B sets B and A but not C.
        /// </summary>
        private void ChangeDefaultMappingForInheritanceChain(MetaPersistentType type, bool value)
        {
            if (type.InheritanceStrategy != InheritanceStrategy.Vertical)
            {
                this.ChangeDefaultMappingForBaseTypes(type, value);
                this.ChangeDefaultMappingForDerivedTypes(type, value);
            }
            else
            {
                type.UseDefaultMapping = value;
            }
        }

        /// <summary>
        /// Recurses only into Flat or Default derived types; the type passed in is always set.
        /// </summary>
        private void ChangeDefaultMappingForDerivedTypes(MetaPersistentType type, bool value)
        {
            type.UseDefaultMapping = value;
            foreach (var derivedType in type.DerivedTypes)
            {
                if (derivedType.InheritanceStrategy == InheritanceStrategy.Flat
                    || derivedType.InheritanceStrategy == InheritanceStrategy.Default)
                {
                    this.ChangeDefaultMappingForDerivedTypes(derivedType, value);
                }
            }
        }

        /// <summary>
        /// Stops at the first vertical base, which is left unchanged.
        /// </summary>
        private void ChangeDefaultMappingForBaseTypes(MetaPersistentType type, bool value)
        {
            type.UseDefaultMapping = value;
            if (type.BaseType != null && type.BaseType.InheritanceStrategy != InheritanceStrategy.Vertical)
            {
                this.ChangeDefaultMappingForBaseTypes(type.BaseType, value);
            }
        }


        /// <summary>
        /// Unmapping runs inside a transaction and is skipped when the class has no persistent type
        /// or no table.
        /// </summary>
        internal void OnUnmapTableAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();
            if (element is DomainClass)
            {
                DomainModel domainModel = this.EntityDiagramsDiagram.ModelElement as DomainModel;
                if (domainModel != null)
                {
                    DslBridge bridge = domainModel.Bridge;
                    if (bridge != null)
                    {
                        MetaPersistentType type = bridge.GetPersistentTypeForClass(element as DomainClass);
                        if (type != null && type.Table != null)
                        {
                            using (Transaction transaction = this.CurrentStore.TransactionManager.BeginTransaction())
                            {
                                bridge.Worker.UnmapClassFromTable(type);
                                bridge.OnModelsChanged();
                                transaction.Commit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add Association is offered only when the first selected element is the DomainModel, that
        /// is, on the diagram background.
        /// </summary>
        internal void OnAddAssociationStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            bool isMenuVisible = element != null && element is DomainModel;
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        /// <summary>
        /// The association editor comes from the bridge's service locator and is opened for the
        /// model as a whole.
        /// </summary>
        internal void OnAddAssociationAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();

            DomainModel domainModel = element as DomainModel;
            if (domainModel != null)
            {
                var bridge = domainModel.Bridge;
                IDslEditorService service = bridge.DslServiceLocator.GetService<IDslEditorService>();
                service.GetAssociationEditor(domainModel);
            }
        }

        internal void OnEditAssociationStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            bool isMenuVisible = element != null && element is Association;
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        /// <summary>
        /// Editing an association is also offered on a navigational property, which opens the
        /// editor for its underlying association.
        /// </summary>
        internal void OnEditAssociationOnPropertyStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            ModelElement element = this.GetFirstSelectedModelElement();
            bool isMenuVisible = element != null && element is NavigationalProperty;
            menu.Enabled = menu.Visible = isMenuVisible;
        }

        internal void OnEditAssociationAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();

            Association association = element as Association;
            if (association != null)
            {
                var bridge = (this.EntityDiagramsDiagram.ModelElement as DomainModel).Bridge;
                IDslEditorService service = bridge.DslServiceLocator.GetService<IDslEditorService>();
                service.GetAssociationEditor(association);
            }
        }

        internal void OnEditAssociationOnPropertyAction(object sender, EventArgs e)
        {
            ModelElement element = this.GetFirstSelectedModelElement();

            NavigationalProperty navProperty = element as NavigationalProperty;
            if (navProperty != null)
            {
                var bridge = (this.EntityDiagramsDiagram.ModelElement as DomainModel).Bridge;
                IDslEditorService service = bridge.DslServiceLocator.GetService<IDslEditorService>();
                service.GetAssociationEditor(navProperty.GetUnderlyingAssociation());
            }
        }

        /// <summary>
        /// Keeps the dynamic data wizard command hidden; Enabled is left unchanged.
        /// </summary>
        internal void OnDynamicDataWizardStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }
            menu.Visible = false;
        }

        internal void OnDynamicDataWizardAction(object sender, EventArgs e)
        {
            IDslEditorService service = DslServiceLocator.Instance.EditorService;
            if (service == null)
            {
                return;
            }
            service.GetDynamicDataWizard();
        }

        /// <summary>
        /// Returns the persistent type of a selected DomainClass through the diagram's bridge.
        /// Returns null when the selection, the model or the bridge does not allow it.
        /// </summary>
        private MetaPersistentType GetSelectedPersistentType()
        {
            ModelElement element = this.GetFirstSelectedModelElement();
            if (element is DomainClass)
            {
                DomainModel domainModel = this.EntityDiagramsDiagram.ModelElement as DomainModel;
                if (domainModel != null)
                {
                    DslBridge bridge = domainModel.Bridge;
                    if (bridge != null)
                    {
                        MetaPersistentType type = bridge.GetPersistentTypeForClass(element as DomainClass);
                        return type;
                    }
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Appends every custom command to the list that came from the base class. Each
        /// DynamicStatusMenuCommand ties a status handler to an action. Many commands share one
        /// status handler, so changing such a handler changes all of them.
        /// </summary>
        private System.Collections.Generic.IList<MenuCommand> GetCustomMenuCommands(System.Collections.Generic.IList<MenuCommand> commands)
        {
            // Add the diagram menu items.
            MenuCommand tool = null;

            tool = new DynamicStatusMenuCommand(this.OnAddDiagramStatus, this.OnAddDiagramAction, Constants.AddDiagramCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnAddItemStatus, this.OnAddEntityAction, Constants.AddEntityCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnAddItemStatus, this.OnAddCommentAction, Constants.AddCommentCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnAddItemStatus, this.OnAddInterfaceAction, Constants.AddInterfaceCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnAddAssociationStatus, this.OnAddAssociationAction, Constants.AddAssociationCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnEditAssociationStatus, this.OnEditAssociationAction, Constants.EditAssociationCommandId);
            commands.Add(tool);
            tool = new DynamicStatusMenuCommand(this.OnEditAssociationOnPropertyStatus, this.OnEditAssociationOnPropertyAction, Constants.EditAssociationOnPropertyCommandID);
            commands.Add(tool);

            // These three commands are bound to the editor factory's GUID, so they act in the
            // context of this designer. They have no status handler of their own.
            tool = new CommandContextBoundMenuCommand(this.ServiceProvider, this.OnMappingDetailsEditor, Constants.ViewMappingDetailsEditorCommandId, typeof(EntityDiagramsEditorFactory).GUID);
            commands.Add(tool);

            tool = new CommandContextBoundMenuCommand(this.ServiceProvider, this.OnModelSchemaExplorer, Constants.ViewModelSchemaExplorerCommandId, typeof(EntityDiagramsEditorFactory).GUID);
            commands.Add(tool);

            tool = new CommandContextBoundMenuCommand(this.ServiceProvider, this.OnModelObjectExplorer, Constants.ViewModelObjectExplorerCommandId, typeof(EntityDiagramsEditorFactory).GUID);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDynamicDataWizardStatus, this.OnDynamicDataWizardAction, Constants.DynamicDataWizardCommandId);
            commands.Add(tool);

            // Add the diagram menu items.
            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnDiagramMenuAction, Constants.LayoutDiagramCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnDiagramMenuAction, Constants.ExportAsImageCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnShowGridMenuStatus, this.OnShowGridMenuAction, Constants.ShowGridCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnSnapToGridStatus, this.OnSnapToGridMenuAction, Constants.SnapToGridCommandId);
            commands.Add(tool);

            // Zoom in and zoom out share one action, which tells them apart by CommandID.
            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnZoomMenuAction, Constants.ZoomInCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnZoomMenuAction, Constants.ZoomOutCommandId);
            commands.Add(tool);

            //we adapted zoom custom command to use our own list instead of native list of Diagram 
            //we have used ZoomComboGetList command instead of standard ZoomingCommandId.ZoomCommand 
            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnZoomAction, Constants.ZoomComboCommandId);
            commands.Add(tool);

            // The zoom combo needs both commands: one reports and sets the current value, the
            // other supplies the list of entries.
            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnZoomComboGetListAction, Constants.ZoomComboGetListCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnMoveMenuStatus, this.OnMoveUpMenuAction, Constants.MoveUpCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnMoveMenuStatus, this.OnMoveDownMenuAction, Constants.MoveDownCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConnectorsActionStatus, this.OnShowAllConnectorsAction, Constants.ShowAllConnectorsCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConnectorsActionStatus, this.OnHideAllConnectorsAction, Constants.HideAllConnectorsCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnLocateMenuStatus, this.OnLocateMenuAction, Constants.LocateCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAbout, Constants.AboutCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnValidateMenuAction, Constants.ValidateCommandId);
            // First throws InvalidOperationException when the base list has no ValidateModel
            // command, so base.GetMenuCommands must run before this method.
            MenuCommand validateCommand = commands.First(c => c.CommandID == CommonModelingCommands.ValidateModel);
            tool.Properties.Add("ValidateCommand", validateCommand);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignLeftAction, StandardCommands.AlignLeft);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignTopAction, StandardCommands.AlignTop);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignRightAction, StandardCommands.AlignRight);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignBottomAction, StandardCommands.AlignBottom);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignHorizontalCentersAction, StandardCommands.AlignHorizontalCenters);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnAlignVerticalCentersAction, StandardCommands.AlignVerticalCenters);
            commands.Add(tool);


            // Commands that have no StandardCommands entry are built directly from this group GUID
            // and numeric IDs.
            Guid formatSizeCommand = new Guid("{5EFC7975-14BC-11CF-9B2B-00AA00573819}");

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnMakeSameWidthAction, new CommandID(formatSizeCommand, 0x25));
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnMakeSameHeightAction, new CommandID(formatSizeCommand, 0x24));
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnMakeSameSizeAction, new CommandID(formatSizeCommand, 0x23));
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnSizeToGridAction, new CommandID(formatSizeCommand, 0x27));
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnHorizSpaceConcatenateAction, StandardCommands.HorizSpaceConcatenate);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnHorizSpaceDecreaseAction, StandardCommands.HorizSpaceDecrease);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnHorizSpaceIncreaseAction, StandardCommands.HorizSpaceIncrease);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnHorizSpaceMakeEqualAction, StandardCommands.HorizSpaceMakeEqual);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnVertSpaceConcatenateAction, StandardCommands.VertSpaceConcatenate);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnVertSpaceDecreaseAction, StandardCommands.VertSpaceDecrease);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnVertSpaceIncreaseAction, StandardCommands.VertSpaceIncrease);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnVertSpaceMakeEqualAction, StandardCommands.VertSpaceMakeEqual);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnCenterHorizontallyAction, StandardCommands.CenterHorizontally);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnCenterVerticallyAction, StandardCommands.CenterVertically);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnBringToFrontAction, StandardCommands.BringToFront);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnSendToBackAction, StandardCommands.SendToBack);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnCollapseAllStatus, this.OnCollapseAllAction, Constants.CollapseAllShapesCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnCollapseAllStatus, this.OnExpandAllAction, Constants.ExpandAllCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnCollapseAllStatus, this.OnSelectAllAction, Constants.SelectAllCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnModelSettingsStatus, this.OnModelSettingsAction, Constants.ShowModelSettingsCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnHideViewsStatus, this.OnHideViewsAction, Constants.HideViewsCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDiagramExistStatus, this.OnPrintAction, Constants.PrintCommandId);
            commands.Add(tool);

            // The upgrade commands use DisabledStatus, so they stay hidden.
            tool = new DynamicStatusMenuCommand(this.DisabledStatus, this.OnUpgradeProjectAction, Constants.UpgradeProjectCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConvertFromL2SStatus, this.OnConvertFromL2SAction, Constants.ConvertFromL2SCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConvertFromL2SContextMenuStatus, this.OnConvertFromL2SContextMenuAction, Constants.ConvertFromL2SCommandContextId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConvertFromEFContextMenuStatus, this.OnConvertFromEFContextMenuAction, Constants.ConvertFromEFCommandContextId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.DisabledStatus, this.OnUpgradeProjectReferencesAction, Constants.UpgradeProjectReferencesCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnModelSettingsStatus, this.OnUpdateDatabaseFromModelAction, Constants.UpdateDatabaseFromModelId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnModelSettingsStatus, this.OnUpdateModelFromDatabaseAction, Constants.UpdateModelFromDatabase);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnUpdateClassFromDatabaseStatus, this.OnUpdateClassFromDatabaseAction, Constants.UpdateClassFromDatabaseCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnCreateTableStatus, this.OnCreateTableAction, Constants.CreateTableCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnEditTableStatus, this.OnEditTableAction, Constants.EditTableCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnUnmapTableStatus, this.OnUnmapTableAction, Constants.UnmapTableCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnConvertFromEFStatus, this.OnConvertFromEFAction, Constants.ConvertFromEFCommandId);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnRefactorClassesStatus, this.OnRefactorMetadataAction, Constants.RefactorMetadataCommandID);
            commands.Add(tool);

            tool = new DynamicStatusMenuCommand(this.OnDeleteFromDiagramStatus, this.OnDeleteFromDiagramAction, Constants.DeleteFromDiagramId);
            commands.Add(tool);

            // Copy and move to a new diagram share a status that requires a class, interface or
            // comment first in the selection.
            tool = new DynamicStatusMenuCommand(this.OnMultiDiagramMenuStatus, this.OnCopyToNewDiagramAction, Constants.CopyToNewDiagramId);
            commands.Add(tool);
            
            tool = new DynamicStatusMenuCommand(this.OnMultiDiagramMenuStatus, this.OnMoveToNewDiagramAction, Constants.MoveToNewDiagramId);
            commands.Add(tool);
            
            // Include related and include hierarchy are offered whenever any class or interface
            // shapes are selected.
            tool = new DynamicStatusMenuCommand(this.OnMoveToNewDiagramStatus, this.OnIncludeRelatedAction, Constants.IncludeRelatedId);
            commands.Add(tool);
            tool = new DynamicStatusMenuCommand(this.OnMoveToNewDiagramStatus, this.OnIncludeHierarchyAction, Constants.IncludeHierarchyId);
            commands.Add(tool);
            
            tool = new DynamicStatusMenuCommand(this.OnMultiDiagramMenuStatus, this.OnMultiDiagramMenuAction, Constants.MultiDiagramMenuId);
            commands.Add(tool);

            return commands;
        }

        private void OnMultiDiagramMenuAction(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Shown and enabled only when the first selected item resolves to a class, interface or
        /// comment.
        /// </summary>
        private void OnMultiDiagramMenuStatus(object sender, EventArgs e)
        {
            MenuCommand menu = sender as MenuCommand;

            var modelElement = GetFirstSelectedModelElement();
            if (modelElement is DomainClass || modelElement is Interface || modelElement is Comment)
            {
                menu.Enabled = menu.Visible = true;
            }
            else
            {
                menu.Enabled = menu.Visible = false;
            }
        }

        /// <summary>
        /// Enabled when at least one class or interface shape is selected. Comment shapes do not
        /// count.
        /// </summary>
        private void OnMoveToNewDiagramStatus(object sender, EventArgs e)
        {
            var menu = sender as MenuCommand;
            if (menu == null)
            {
                return;
            }
            var selectedItems = this.GetSelectedDomainTypes();
            menu.Enabled = menu.Visible = selectedItems.Count > 0;
        }

        private void OnMoveToNewDiagramAction(object sender, EventArgs e)
        {
            this.MoveItemsToDiagram(EntityDiagramsEditorFactory.GetNewDiagramID(), true);
        }

        /// <summary>
        /// Collects the selected class, interface and comment shapes, in that order, and has the
        /// helper create a new diagram with them. shouldDeleteOldItems is true for move and false
        /// for copy.
        /// </summary>
        private void MoveItemsToDiagram(Guid diagramID, bool shouldDeleteOldItems)
        {
            var shapes = new List<ShapeElement>();
            shapes.AddRange(this.GetSelectedShapes<ClassShape>());
            shapes.AddRange(this.GetSelectedShapes<InterfaceShape>());
            shapes.AddRange(this.GetSelectedShapes<CommentBoxShape>());
            DomainModelHelper.MoveItemsToDiagram(shapes, this.CurrentEntityDiagramsDocData,EntityDiagramsEditorFactory.GetNewDiagramID(), shouldDeleteOldItems);
        }

        /// <summary>
        /// Filters the selection to items of type T with an as cast, keeping selection order. The
        /// class constraint on T is what permits the as cast.
        /// </summary>
        private IList<T> GetSelectedShapes<T>() where T: class
        {
            var result = new List<T>();
            foreach (object shape in CurrentSelection)
            {
                var classShape = shape as T;
                if (classShape != null)
                {
                    result.Add(classShape);
                }
            }

            return result;
        }

        /// <summary>
        /// Interfaces come first, then classes, and each shape contributes its TypedModelElement.
        /// </summary>
        private IList<DomainType> GetSelectedDomainTypes()
        {
            var result = new List<DomainType>();
            result.AddRange(GetSelectedShapes<InterfaceShape>().Select(i=>i.TypedModelElement));
            result.AddRange(GetSelectedShapes<ClassShape>().Select(c=>c.TypedModelElement));

            return result;

        }

        /// <summary>
        /// Collects a type's hierarchy into the given collection. Going up, it adds a class's
        /// implemented interfaces and the base type, and recurses upward only. Going down, it adds
        /// an interface's implementors and the type's inheritors, and recurses downward only. The
        /// Contains checks stop repeats and cycles. The starting type is not added itself.
        /// </summary>
        private void FindTypesInHierarchy(DomainType type, ICollection<DomainType> hierarchy, bool traverseUp, bool traverseDown)
        {
            if (type == null)
            {
                return;
            }

            if (traverseUp)
            {
                if (type is DomainClass)
                {
                    foreach (Interface implementedInterface in (type as DomainClass).Implements)
                    {
                        if (!hierarchy.Contains(implementedInterface))
                        {
                            hierarchy.Add(implementedInterface);
                            this.FindTypesInHierarchy(implementedInterface, hierarchy, true, false);
                        }
                    }
                }

                // Upward from an interface only the base type is followed, because only classes
                // list implemented interfaces here.
                var baseType = type.BaseType;

                if (type.BaseType != null && !hierarchy.Contains(baseType))
                {
                    hierarchy.Add(baseType);
                    this.FindTypesInHierarchy(baseType, hierarchy, true, false);
                }

            }

            if (traverseDown)
            {
                if (type is Interface)
                {
                    foreach (DomainClass domainClass in (type as Interface).Implementors)
                    {
                        if (!hierarchy.Contains(domainClass))
                        {
                            hierarchy.Add(domainClass);
                            this.FindTypesInHierarchy(domainClass, hierarchy, false, true);
                        }
                    }
                }


                foreach (DomainType inheritor in type.Inheritors)
                {
                    if (!hierarchy.Contains(inheritor))
                    {
                        hierarchy.Add(inheritor);
                        this.FindTypesInHierarchy(inheritor, hierarchy, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// For each selected class shape, adds shapes for the types in its Sources and Targets,
        /// then refreshes the schema explorer.
        /// </summary>
        private void OnIncludeRelatedAction(object sender, EventArgs e)
        {
            var selectedShapes = this.GetSelectedShapes<ClassShape>();
            foreach (ClassShape classShape in selectedShapes)
            {
                var classType = classShape.TypedModelElement;
                if (classType != null)
                {
                    this.IncludeRelatedTypes(classType.Sources);
                    this.IncludeRelatedTypes(classType.Targets);
                }
            }

            this.DomainModel.Bridge.RefreshSchemaExplorer();
        }

        /// <summary>
        /// A HashSet backs the Contains checks in FindTypesInHierarchy, so an ancestor shared by
        /// several selected types is collected once.
        /// </summary>
        private void OnIncludeHierarchyAction(object sender, EventArgs e)
        {
            ICollection<DomainType> hierarchy = new HashSet<DomainType>();
            var selectedTypes = this.GetSelectedDomainTypes();
            foreach (DomainType type in selectedTypes)
            {
                this.FindTypesInHierarchy(type, hierarchy, true, true);
            }

            this.IncludeRelatedTypes(hierarchy);
            this.DomainModel.Bridge.RefreshSchemaExplorer();
        }


        /// <summary>
        /// Adds a shape for each type to the current entity diagram through
        /// AddNewShapeForExistingClass. Without an entity diagram nothing is added.
        /// </summary>
        private void IncludeRelatedTypes(IEnumerable<DomainType> relatedTypes)
        {
            EntityDiagramsDiagram diagram = ((DiagramDocView)this.CurrentEntityDiagramsDocView).CurrentDiagram as EntityDiagramsDiagram;
            if (diagram == null)
            {
                return;
            }

            foreach (DomainType type in relatedTypes)
            {
                diagram.AddNewShapeForExistingClass(this.DomainModel, type);
            }
        }


        private void OnCopyToNewDiagramAction(object sender, EventArgs e)
        {
            this.MoveItemsToDiagram(EntityDiagramsEditorFactory.GetNewDiagramID(), false);
        }
    }
}
