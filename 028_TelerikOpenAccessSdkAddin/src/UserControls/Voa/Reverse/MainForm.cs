/*
 * Runs a dialog that loads a relational schema into a tree model, lets the user edit it in a class
 * view tab and a tree view tab, and then saves the settings to a config file or generates sources
 * from them. Loading waits until the form is first activated. From then on, every model change
 * goes through the Model setter, which detaches the old listener and passes the new model and its
 * settings to both view controls. Toolbar buttons merge, reload or reconfigure the schema. The
 * bottom buttons build a SourceGenerator from the model, properties, class view selection and
 * project, then save the settings, generate sources, or ask before closing. The static
 * selectedTabIndex and the RefillTree flag carry view state between tab switches and between
 * instances of the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration;
using TeldaTor.Relational.sql;

using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;

using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.Options;
using OptionsForm = Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options.OptionsForm;
using Telerik.OpenAccess.Sdk.Addin.Model;
using System.Data;
using ConnectionDriver = TeldaTor.DataObjects.tools.workbench.classgeneration.ConnectionDriver;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Data;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
    internal class MainForm : Form
    {
        /// <summary>
        /// Static, so the last tab the user chose is restored the next time the form opens; it
        /// holds -1 until TabChanged records a choice.
        /// </summary>
        private static int selectedTabIndex = -1;

        private static readonly Size SIZE_DEFAULT = new Size(850, 750);

        /// <summary>
        /// Shared by every instance; each constructor calls Init with the new form and then sets
        /// the default size.
        /// </summary>
        private static readonly FormProperties formProperties = new FormProperties();

        /// <summary>
        /// Only raises the flag. The tree itself is rebuilt by TabChanged the next time the tree
        /// tab is selected.
        /// </summary>
        public void RefreshTabs()
        {
            mainCtrl.RefillTree = true;
        }

        #region Members

        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageTree;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabContro1;
        private System.Windows.Forms.TabPage tabPageClassView;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolBar toolBarCommands;
        private System.Windows.Forms.ToolBarButton toolBarButtonMerge;
        private System.Windows.Forms.ToolBarButton toolBarButtonOptions;
        private System.Windows.Forms.ToolBarButton toolBarButtonReload;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator1;
        private System.Windows.Forms.ToolBarButton toolBarButtonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.PictureBox pictureBoxHeader;
        private System.Windows.Forms.Button buttonSaveConfig;
        private System.Windows.Forms.Button buttonGenerate;
        
        private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.ModelLoader loader;

        private ReverseMainCtrl mainCtrl;
        private ClassViewMainCtrl classCtrl;
        private ReverseProperties properties;
        private TreeGenModel model;
        /// <summary>
        /// The Model setter replaces this with the model's own Settings, or with null when the
        /// model is null.
        /// </summary>
        private Settings settings = new Settings();
        private VAProject project;
        /// <summary>
        /// Set to true once settings have been saved or classes generated; callers read it through
        /// AddReverseMappingFile.
        /// </summary>
        private bool addSettingsFile = false;

        #endregion Members

        #region Constructor

        public MainForm(ReverseProperties properties, VAProject project)
        {
            formProperties.Init(this);
            formProperties.DefaultSize = SIZE_DEFAULT;

            this.properties = properties;
            this.project = project;

             // Both view controls are created before InitializeComponent, but they can only be
             // added to panel1 and panel2 after it, because the panels exist only from then on.
             mainCtrl = new ReverseMainCtrl(this);
            mainCtrl.Properties = properties;

            // The class view is asked to show both tables and views by combining the two display
            // flags.
            classCtrl = new ClassViewMainCtrl(this, true, this.properties, ClassViewMainCtrl.DisplayTypes.cvTables | ClassViewMainCtrl.DisplayTypes.cvViews);            
            InitializeComponent();                        
            this.Icon = Telerik.OpenAccess.Sdk.Design.Images.ProductImages.Icon;
            this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-class-view.html";
          
            this.SuspendLayout();

            #region Basic View
            this.mainCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainCtrl.Location = new System.Drawing.Point(0, 0);
            this.mainCtrl.Name = "mainCtrl";
            this.mainCtrl.Size = new System.Drawing.Size(200, 672);
            this.mainCtrl.TabIndex = 0;           
            this.panel1.Controls.Add(this.mainCtrl); 
            #endregion
           
            #region Advanced View
            this.classCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.classCtrl.Location = new System.Drawing.Point(0, 0);
            this.classCtrl.Name = "classCtrl";
            this.classCtrl.Size = new System.Drawing.Size(200, 672);
            this.classCtrl.TabIndex = 0;
            this.panel2.Controls.Add(this.classCtrl);
            #endregion

            this.toolBarCommands.ImageList = ProductImages.GetImageList();
            this.toolBarButtonMerge.ImageIndex = (int)ProductImages.ImageIndex.Merge;
            this.toolBarButtonOptions.ImageIndex = (int)ProductImages.ImageIndex.Options;
            this.toolBarButtonReload.ImageIndex = (int)ProductImages.ImageIndex.Reload;
            this.toolBarButtonHelp.ImageIndex = (int)ProductImages.ImageIndex.Help;            
            
            this.ResumeLayout(false);

            // Restores the tab chosen in an earlier instance. SelectedIndexChanged is already
            // wired at this point, so an actual change here runs TabChanged.
            this.tabContro1.SelectedIndex = selectedTabIndex;
        }

        #endregion Constructor

        #region Methods protected
        private bool firstTimeActivated = false;
        protected override void OnActivated(EventArgs e)
        {            
            // The schema is loaded only once, on the first activation. If LoadSchema returns false
            // because the schema-set dialog was not confirmed, the form closes.
            if (!this.firstTimeActivated) {
                firstTimeActivated = true;
                if (!LoadSchema())
                {
                    Close();
                }
            }
            base.OnActivated(e);
        }

        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the view controls are children of the
            // panels and are disposed with them.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }		
		#endregion

        #region Methods private

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSaveConfig = new System.Windows.Forms.Button();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.tabContro1 = new System.Windows.Forms.TabControl();
            this.tabPageClassView = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabPageTree = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarCommands = new System.Windows.Forms.ToolBar();
            this.toolBarButtonMerge = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonReload = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonOptions = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonHelp = new System.Windows.Forms.ToolBarButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
            this.tabContro1.SuspendLayout();
            this.tabPageClassView.SuspendLayout();
            this.tabPageTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSaveConfig
            // 
            this.buttonSaveConfig.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSaveConfig.Location = new System.Drawing.Point(602, 557);
            this.buttonSaveConfig.Name = "buttonSaveConfig";
            this.buttonSaveConfig.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveConfig.TabIndex = 2;
            this.buttonSaveConfig.Text = "Save Config";
            this.toolTip1.SetToolTip(this.buttonSaveConfig, "Save changes made");
            this.buttonSaveConfig.UseVisualStyleBackColor = true;
            this.buttonSaveConfig.Click += new System.EventHandler(this.buttonSaveConfig_Click);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonGenerate.AutoSize = true;
            this.buttonGenerate.Location = new System.Drawing.Point(465, 556);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(131, 23);
            this.buttonGenerate.TabIndex = 1;
            this.buttonGenerate.Text = "Generate && Save Config";
            this.toolTip1.SetToolTip(this.buttonGenerate, "Generate sources and save changes");
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // tabContro1
            // 
            this.tabContro1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabContro1.Controls.Add(this.tabPageClassView);
            this.tabContro1.Controls.Add(this.tabPageTree);
            this.tabContro1.Location = new System.Drawing.Point(8, 99);
            this.tabContro1.Name = "tabContro1";
            this.tabContro1.SelectedIndex = 0;
            this.tabContro1.Size = new System.Drawing.Size(755, 451);
            this.tabContro1.TabIndex = 0;
            this.tabContro1.SelectedIndexChanged += new System.EventHandler(this.TabChanged);
            // 
            // tabPageClassView
            // 
            this.tabPageClassView.Controls.Add(this.panel2);
            this.tabPageClassView.Location = new System.Drawing.Point(4, 22);
            this.tabPageClassView.Name = "tabPageClassView";
            this.tabPageClassView.Size = new System.Drawing.Size(747, 425);
            this.tabPageClassView.TabIndex = 1;
            this.tabPageClassView.Text = "Simple View (Classes)";
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(747, 425);
            this.panel2.TabIndex = 0;
            // 
            // tabPageTree
            // 
            this.tabPageTree.Controls.Add(this.panel1);
            this.tabPageTree.Location = new System.Drawing.Point(4, 22);
            this.tabPageTree.Name = "tabPageTree";
            this.tabPageTree.Size = new System.Drawing.Size(747, 425);
            this.tabPageTree.TabIndex = 1;
            this.tabPageTree.Text = "Advanced View (Treeview)";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(747, 425);
            this.panel1.TabIndex = 0;
            // 
            // toolBarCommands
            // 
            this.toolBarCommands.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonMerge,
            this.toolBarButtonReload,
            this.toolBarButtonOptions,
            this.toolBarButtonSeparator1,
            this.toolBarButtonHelp});
            this.toolBarCommands.DropDownArrows = true;
            this.toolBarCommands.Location = new System.Drawing.Point(0, 68);
            this.toolBarCommands.Name = "toolBarCommands";
            this.toolBarCommands.ShowToolTips = true;
            this.toolBarCommands.Size = new System.Drawing.Size(770, 28);
            this.toolBarCommands.TabIndex = 6;
            this.toolBarCommands.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBarCommands.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarCommands_ButtonClick);
            // 
            // toolBarButtonMerge
            // 
            this.toolBarButtonMerge.Name = "toolBarButtonMerge";
            this.toolBarButtonMerge.Text = "Merge";
            this.toolBarButtonMerge.ToolTipText = "Merge schema changes with existing settings";
            // 
            // toolBarButtonReload
            // 
            this.toolBarButtonReload.Name = "toolBarButtonReload";
            this.toolBarButtonReload.Text = "Reload";
            this.toolBarButtonReload.ToolTipText = "Reload schema";
            // 
            // toolBarButtonOptions
            // 
            this.toolBarButtonOptions.Name = "toolBarButtonOptions";
            this.toolBarButtonOptions.Text = "Options";
            this.toolBarButtonOptions.ToolTipText = "Options";
            // 
            // toolBarButtonSeparator1
            // 
            this.toolBarButtonSeparator1.Name = "toolBarButtonSeparator1";
            this.toolBarButtonSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonHelp
            // 
            this.toolBarButtonHelp.Name = "toolBarButtonHelp";
            this.toolBarButtonHelp.Text = "Help";
            this.toolBarButtonHelp.ToolTipText = "Reverse Engineering Wizard Help (F1)";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(683, 557);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // pictureBoxHeader
            // 
            this.pictureBoxHeader.BackColor = System.Drawing.Color.White;
            this.pictureBoxHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.BackgroundImage")));
            this.pictureBoxHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxHeader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.Image")));
            this.pictureBoxHeader.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxHeader.Name = "pictureBoxHeader";
            this.pictureBoxHeader.Size = new System.Drawing.Size(770, 68);
            this.pictureBoxHeader.TabIndex = 8;
            this.pictureBoxHeader.TabStop = false;
            // 
            // MainForm
            // 
            this.AcceptButton = this.buttonGenerate;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(770, 592);
            this.Controls.Add(this.toolBarCommands);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.buttonSaveConfig);
            this.Controls.Add(this.pictureBoxHeader);
            this.Controls.Add(this.tabContro1);
            this.Controls.Add(this.buttonCancel);
            this.MinimumSize = new System.Drawing.Size(550, 450);
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reverse Mapping";
            this.Closed += new System.EventHandler(this.MainForm_Closed);
            this.tabContro1.ResumeLayout(false);
            this.tabPageClassView.ResumeLayout(false);
            this.tabPageTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void TabChanged(object sender, EventArgs e)
        {
            // Stored in the static field so that the next MainForm opens on the same tab.
            selectedTabIndex = this.tabContro1.SelectedIndex;

            if (this.tabContro1.SelectedTab == tabPageTree) {
                // The tree is refilled only when a change has flagged it, and the flag is then
                // cleared so that repeated tab switches do not rebuild it.
                if (mainCtrl.RefillTree) {
                    mainCtrl.Refill();
                    mainCtrl.RefillTree = false;
                }

                this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-tree-view.html";
            }
            else if (this.tabContro1.SelectedTab == tabPageClassView) {
                this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-class-view.html";
            }
        }

        /// <summary>
        /// Open the user manual on the selected topic
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {            
            System.Windows.Forms.Help.ShowHelp(this, HelpNamespace);
        }

        /// <summary>
        /// Saves the settings given in the MainForm to a file
        /// Returns true, if the operation was successful
        /// </summary>
        private bool SaveSettings(Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator generator) {
            // Returns false if any step throws, after the user has been shown the error.
            bool success = true;
            try {
                // The model and the settings object are both written to the same file at
                // properties.Out, the model first. The generator then takes that file under the
                // config name, and the file is deleted afterwards.
                model.saveSettings(new FileInfo(properties.Out));
                SettingsHelper.saveSettings(new FileInfo(properties.Out), settings);

                generator.Update(properties.Out, "reversemapping.config", null);
                File.Delete(properties.Out);
                addSettingsFile = true;
            } catch (Exception exc) {
                success = false;
                MessageBox.Show("Following error occured while saving the settings:\n" + exc.Message,
                    "Save settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return success;
        }

        /// <summary>
        /// Swallows any error, so cleanup in a finally block never replaces the caller's result or
        /// exception.
        /// </summary>
        private void DeleteFile(String name) {
            try {
                File.Delete(name);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Decides whether Cancel must offer to save. With no model, nothing needs saving. With no
        /// input file, saving is always needed. Otherwise the current state is written to a
        /// temporary file and compared byte for byte with properties.In.
        /// </summary>
        private bool SaveSettingsNecessary() {
            if (model == null)
                return false;
            if (!File.Exists(properties.In))
                return true;

            // For example, an Out of "x.config" gives the temporary file "x.config_tmp", which is
            // always removed in the finally block.
            String tmpFileName = properties.Out + "_tmp";
            try {
                model.saveSettings(new FileInfo(tmpFileName));
                SettingsHelper.saveSettings(new FileInfo(tmpFileName), settings);
                // Diff returns true when the files are equal, so saving is needed only when they
                // differ.
                return !Diff(tmpFileName, properties.In);
            } catch (Exception exc) {
                MessageBox.Show("Following error occured while saving the settings:\n" + exc.Message,
                    "Save settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } finally {
                DeleteFile(tmpFileName);
            }
            // Reached only after an exception, so a failed comparison counts as "save needed".
            return true;
        }

        /// <summary>
        /// Returns true when both files are identical, despite its name. A length mismatch returns
        /// false at once. Otherwise bytes are compared pairwise until the first file ends, which is
        /// safe because both files have the same length.
        /// </summary>
        private bool Diff(String file1, String file2) {
            using (FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read))
            using (FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read)) {
                if (fs1.Length != fs2.Length)
                    return false;
                while (fs1.Length != fs1.Position) {
                    if (fs1.ReadByte() != fs2.ReadByte())
                        return false;
                }
            }
            return true;
        }

        private void ShowOptions()
        {
            OptionsForm form = new OptionsForm(properties, settings);
            // mainCtrl is subscribed so that options changed in the modal dialog reach the tree
            // view.
            form.OnOptionsChanged += new OptionsChangedHandler(this.mainCtrl.OptionsChangedHandler);
            form.ShowDialog();
        }

        private bool GenerateSources(Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator generator) {
            // Each step runs only if the steps before it succeeded: classes, project items,
            // procedures, assembly references, status message. If GenerateClasses returns false,
            // nothing else runs and the result is false.
            bool success = false;
            try {
                // Generates the classes
                if (generator.GenerateClasses()) {
                    addSettingsFile = true;
                    // When there is no project, updating project items is skipped and counts as
                    // success.
                    success = (project == null) || generator.UpdateProjectItems();
                    // Records the classes just generated from the current model in the properties.
                    properties.InitialClasses = ReverseEngineering.GetActions(model);
                }
                // Generates the procedures
                if (success)
                {
                    success = generator.GenerateProcedures();
                }

                if (success && project != null)
                {
                    generator.AddAssemblyReferences();
                }

                if (success)
                {
                    OpenAccessAddin80.TheAddin.ApplicationObject.StatusBar.Text = "Sources generated successfully.";
                }
            } catch (Exception exc) {
                // Exceptions are reported here and the method returns whatever success held when
                // the exception was thrown.
                ExceptionHelper.HandleException(exc);
            }

            return success;
        }

        /// <summary>
        /// Merges the current schema with a newly loaded schema of the database connection.
        /// Finally it updates the view to display both.
        /// </summary>
        private void MergeSchema()
        {
            Cursor oldCursor = this.Cursor;
            try {
                this.Cursor = Cursors.WaitCursor;

                // A new local loader is used, not the field, so merging does not replace the
                // loader that LoadSchema and ReloadSchema use.
                Utility.ModelLoader loader = new Utility.ModelLoader(properties, settings);

                TreeGenModel newModel = loader.ReloadModel();
                // A null reload aborts the merge; the finally block still restores the cursor.
                if (newModel == null) return;

                mainCtrl.RefillTree = true;

                ArrayList modified = new ArrayList();
                // merge changes the current model in place, fills modified with the changed items
                // for MergeForm, and returns a backup of the state before the merge.
                TreeGenModel backup = model.merge(newModel, modified);
                MergeForm form = new MergeForm(properties, modified);
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Cancel) {
                    // On Cancel the backup becomes the model again, which undoes the merge in both
                    // views.
                    Model = backup;
                } else {
                    // On acceptance the merged model is validated and the tree selection is
                    // cleared before the model is assigned again, so that both controls receive
                    // the merged content.
                    model.validate(false);
                    mainCtrl.TreeView.SelectedNode = null;
                    Model = model;
                }

                // RefillTree is raised for the merge and cleared again here, so the next switch to
                // the tree tab does not rebuild the tree a second time.
                mainCtrl.RefillTree = false;
            } catch (Exception e) {
                ExceptionHelper.HandleException(e);
            } finally {
                this.Cursor = oldCursor;
            }
        }

        private bool LoadSchema()
        {                        
            // The loader is created once, and the saved settings are loaded into properties and
            // settings at the same time; later calls reuse it.
            if (loader == null) {                
                loader = new ModelLoader(properties, settings);
                ModelLoader.LoadSettings(properties, settings);
            }
            model = loader.GetTreeModel();
            // If the loader needs a schema set to be chosen, the options dialog is shown. Any
            // result other than OK aborts loading, and the model is fetched again after the user
            // confirms.
            if (loader.NeedToChooseSchemaSet) {
                OptionsForm form = new OptionsForm(properties, settings);
                DialogResult result = form.ShowDialog();
                if (result != DialogResult.OK) {
                    return false;
                }

                model = loader.GetTreeModel();
            }
            Model = model;
            return true;
        }

        private void ReloadSchema()
        {
            string msg = "Schema will be completely reloaded from the database.\nAll changes will be lost.";
            // Button2, Cancel, is the default button, so pressing Enter does not discard the
            // user's changes.
            DialogResult result = MessageBox.Show(msg, "Reload schema", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.OK) {
                try {
                    TreeGenModel newModel1 = this.loader.ReloadModel();
                    if (newModel1 == null)
                        return;
                    // The reloaded model gets the current settings and is validated before it
                    // replaces the old one through the setter.
                    newModel1.setSettings(settings);
                    newModel1.validate(false);
                    this.Model = newModel1;
                } catch (Exception exc) {
                    ExceptionHelper.HandleException(exc);
                    // Assigning the current model again runs the setter once more, which passes
                    // the unchanged model back to both views after a failed reload.
                    Model = Model;
                }
            }
        }
        #endregion

        #region Event Handler

        private void MainForm_Closed(object sender, EventArgs e)
        {
            // Detaches mainCtrl from the model when the form closes, just as the Model setter does
            // when it replaces a model.
            if (model != null)
                model.removeTreeModelListener(mainCtrl);
        }
        #endregion

        #region Toolbar Events

        private void toolBarCommands_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == toolBarButtonMerge)
            {
                MergeSchema();
            }
            else if (e.Button == toolBarButtonReload)
            {
                ReloadSchema();
            }
            else if (e.Button == toolBarButtonOptions)
            {
                ShowOptions();
            }
            else if (e.Button == toolBarButtonHelp)
            {
                // Uses the same help target as buttonHelp_Click, which depends on the tab shown.
                System.Windows.Forms.Help.ShowHelp(this, HelpNamespace);
            }
        }
        #endregion

        /// <summary>
        /// Generates the DDL statements for the tables of the model.
        /// </summary>
        /// <returns>The generated DDL script, or the error message and stack trace if generation failed</returns>
        private string GenerateDDL()
        {
            try {
                var action = new DDLAction();

                List<TeldaTor.Relational.metadata.RelationalTable> tables = model.Tables;

                model.SqlDriver.generateDDL(new[] { tables, tables }, null, action, true);

                return action.GetFinishedInfo().Script;

            } catch (Exception exc) {
                return exc.Message + exc.StackTrace;
            }
        }

        #region Properties

        public string HelpNamespace
        {
            get {
                // The tree tab lets mainCtrl choose the help topic, the class tab uses a fixed
                // topic, and the generation page is the fallback when neither tab is selected.
                if (this.tabContro1.SelectedTab == tabPageTree)
                {                    
                    return mainCtrl.HelpNamespace;
                }
                else if (this.tabContro1.SelectedTab == tabPageClassView)
                {
                    return "http://docs.example/help/orm/reverse-engineering-class-view.html";
                }

                return "http://docs.example/help/orm/reverse-engineering-generate.html";                
            }
        }

        public TreeGenModel Model
        {
            get { return model; }
            set {
                // The old model's listener is removed before the reference is replaced, so the
                // previous model no longer notifies mainCtrl.
                if (this.model != null)
                    model.removeTreeModelListener(mainCtrl);
                model = value;
                // The settings always follow the current model, so a null model leaves the
                // settings null too.
                settings = (value != null) ? model.Settings : null;
                mainCtrl.Model = value;
                classCtrl.Model = value;
            }
        }

        #endregion Properties

        #region Interface ISchemaTreeView

        public IList SelectionList
        {
            // The class view selection is what each SourceGenerator receives as the set of items
            // to work on.
            get { return classCtrl.SelectionList; }
        }

        #endregion Interface ISchemaTreeView

        #region Properties

        public Boolean AddReverseMappingFile
        {
            get {
                return addSettingsFile;
            }
        }

        #endregion

        private void buttonSaveConfig_Click(object sender, System.EventArgs e)
        {
            Cursor oldCursor = this.Cursor;
            try {
                this.Cursor = Cursors.WaitCursor;
                Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator generator = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator(model, properties, SelectionList, project);

                // The form closes and is disposed only when saving succeeds. On failure it stays
                // open, and the cursor is restored in either case.
                if (SaveSettings(generator)) {
                    this.Close();
                    base.Dispose();
                }
            } finally {
                this.Cursor = oldCursor;
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // If nothing has changed, the form closes without asking.
            if (!SaveSettingsNecessary()) {
                this.Close();
                return;
            }

            DialogResult result = MessageBox.Show("Save Reverse Engineering settings to 'reversemapping.config' file?", "Telerik.OpenAccess", 
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            bool success = true;
            if (result == DialogResult.Yes) {
                Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator generator = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator(model, properties, SelectionList, project);
                success = SaveSettings(generator);
            }
            // Choosing Cancel in the prompt, or a failed save, keeps the form open. Choosing No
            // closes it without saving.
            if (result == DialogResult.Cancel || !success) return;

            this.Close();
        }

        private void buttonGenerate_Click(object sender, System.EventArgs e)
        {
            Cursor oldCursor = this.Cursor;
            try {
                this.Cursor = Cursors.WaitCursor;
                Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator generator = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.SourceGenerator(model, properties, SelectionList, project);

                // The user must confirm the summary with Yes. The settings are then saved before
                // any sources are generated, and a failed save stops the process.
                DialogResult result = generator.DisplaySummary();
                if (result != DialogResult.Yes) return;
                if (!SaveSettings(generator)) return;

                GenerateSources(generator);

                // The form closes after generation whether or not GenerateSources succeeded;
                // failures have already been reported inside it.
                this.Close();
            } finally {
                this.Cursor = oldCursor;
            }
        }

        #region Internal Methods

        internal void SelectNodeInAdvancedView(Telerik.OpenAccess.Sdk.Tree.TreeNode node)
        {
            // Switching the tab runs TabChanged first, which can refill the tree, so the node is
            // selected in a tree that is up to date.
            this.tabContro1.SelectedTab = this.tabPageTree;
            mainCtrl.Select(node);
        }
        #endregion
        
    }
}
