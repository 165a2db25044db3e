/*
 * Hosts a project drop-down, a class tree with Non-Persistent and Persistent root nodes
 * (persistent classes and their fields sit beneath the latter), and a mapping area where exactly
 * one of three child controls is shown for the selected node. Metadata from the Visual Studio UI
 * enters through ActivateUserControl, which filters it with shouldWeUpdate, refreshes the
 * drop-down and then the tree, and shows the matching child control. User actions in the tree or
 * drop-down are forwarded to AddinUserControlManager. The flags inActivate,
 * inTreeViewSelectionChanged and inComboBoxProjectChanged tell the methods whether the current
 * change was started by this control, so that programmatic updates are not handled as user input.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.ToolWindow;



using System.Drawing;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;



namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	/// <summary>
	/// Summary description for ClassViewControl.
	/// </summary>
	[Guid("9516231A-7B33-46c6-A50B-D8AF1BA3300A"), ComVisible(true)]
	public class ClassViewControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel classViewPanel;
		private System.Windows.Forms.Panel mappingPanel;
		private System.Windows.Forms.ComboBox comboBoxProjects;
		private System.Windows.Forms.TreeView classTreeView;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The three child controls share panelMappingMain and are switched only by toggling
		/// Visible, so each activation path must hide the other two.
		/// </summary>
		private readonly MainUserControl mainCtrl;
		private readonly NonPersistentUserControl nonPersistentUserControl;
		private readonly PersistentUserControl persistentUserControl;
		/// <summary>
        /// The project that should currently be displayed. If the metadata passed for updating specifies
        /// another project, this project will be switched to the selected in the drop down.
		/// </summary>
        private VAProject actualProject = null;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.PictureBox pictureBoxHeader;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Panel panelMappingMain;
		private System.Windows.Forms.Button buttonDone;
        /// <summary>
        /// The metadata from the last accepted ActivateUserControl call; it stays null until then
        /// and is reused by the refresh button and by persistent-status changes.
        /// </summary>
        private VSMetadata actualMetadata;
		/// <summary>
		/// Root nodes carry no Tag, unlike class and field nodes, which is why code compares
		/// against these two before casting a Tag.
		/// </summary>
		private readonly TreeNode nonPersistentNode;
        private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton refreshToolBarButton;
		private readonly TreeNode persistentNode;
		/// <summary>
		/// Set while ActivateUserControl runs so that AfterSelect and SelectedIndexChanged events
		/// raised by its own programmatic updates are ignored.
		/// </summary>
		private bool inActivate = false;
		
		/// <summary>
		/// Set while a tree selection made here is forwarded; makes shouldWeUpdate accept new
		/// metadata and makes UpdateTreeView skip moving the selection.
		/// </summary>
		private bool inTreeViewSelectionChanged = false;

		/// <summary>
		/// Set while a drop-down change made here is forwarded; forces shouldWeUpdate to accept and
		/// UpdateCombobox to rebuild.
		/// </summary>
		private bool inComboBoxProjectChanged = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public ClassViewControl() 
		{
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Registers this instance with UserControlManager before any child control is built.
			UserControlManager.SetMainUserControl(this);

            // Each child is docked to fill the same panel and starts hidden until an activation
            // path chooses one.
            mainCtrl = new MainUserControl();
			panelMappingMain.Controls.Add(mainCtrl);
			mainCtrl.Dock = DockStyle.Fill;
			mainCtrl.Name = "classTreeView";
			mainCtrl.Visible = false;

			nonPersistentUserControl = new NonPersistentUserControl();
			panelMappingMain.Controls.Add(nonPersistentUserControl);
			nonPersistentUserControl.Dock = DockStyle.Fill;
            nonPersistentUserControl.Name = "nonPersistentUserControl";
			nonPersistentUserControl.Visible = false;
			// A persistent-status change raised by any of the three children rebuilds the class
			// tree.
			nonPersistentUserControl.PersistentStatusChanged += new EventHandler(mainCtrl_PersistentStatusChanged);
			
			persistentUserControl = new PersistentUserControl();
			panelMappingMain.Controls.Add(persistentUserControl);
			persistentUserControl.Dock = DockStyle.Fill;
			persistentUserControl.Name = "persistentUserControl";
			persistentUserControl.Visible = false;
			persistentUserControl.PersistentStatusChanged += new EventHandler(mainCtrl_PersistentStatusChanged);

			toolBar1.ImageList = ProductImages.GetImageList();
			// Refers to an image inside the product image list assigned on the previous line.
			refreshToolBarButton.ImageIndex = 24;

			classTreeView.ImageList = Icons.ImageList;
            classTreeView.HideSelection = false;
            // The key and text are the same; the image index is used for both normal and selected
            // state.
            nonPersistentNode = classTreeView.Nodes.Add("Non-Persistent", "Non-Persistent", 12, 12);
            persistentNode = classTreeView.Nodes.Add("Persistent", "Persistent", 28, 28);


			labelNote.Image = ProductImages.GetBitmap(ProductImages.Image.ClassViewNote);
			
			mainCtrl.PersistentStatusChanged +=new EventHandler(mainCtrl_PersistentStatusChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassViewControl));
            this.classViewPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.classTreeView = new System.Windows.Forms.TreeView();
			this.comboBoxProjects = new System.Windows.Forms.ComboBox();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.refreshToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.mappingPanel = new System.Windows.Forms.Panel();
			this.buttonDone = new System.Windows.Forms.Button();
			this.panelMappingMain = new System.Windows.Forms.Panel();
			this.labelNote = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelContent = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
			this.classViewPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.mappingPanel.SuspendLayout();
			this.panelContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
			this.SuspendLayout();
			// 
			// classViewPanel
			// 
			this.classViewPanel.Controls.Add(this.panel1);
			this.classViewPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.classViewPanel.Location = new System.Drawing.Point(0, 0);
			this.classViewPanel.Name = "classViewPanel";
			this.classViewPanel.Size = new System.Drawing.Size(192, 376);
			this.classViewPanel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.classTreeView);
			this.panel1.Controls.Add(this.comboBoxProjects);
			this.panel1.Controls.Add(this.toolBar1);
			this.panel1.Location = new System.Drawing.Point(5, 5);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(183, 366);
			this.panel1.TabIndex = 3;
			// 
			// classTreeView
			// 
			this.classTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpProvider1.SetHelpKeyword(this.classTreeView, "ClassTree");
            this.helpProvider1.SetHelpNavigator(this.classTreeView, System.Windows.Forms.HelpNavigator.Topic);
			this.classTreeView.HideSelection = false;
			this.classTreeView.Location = new System.Drawing.Point(0, 49);
			this.classTreeView.Name = "classTreeView";
			this.helpProvider1.SetShowHelp(this.classTreeView, true);
			this.classTreeView.Size = new System.Drawing.Size(183, 317);
			this.classTreeView.TabIndex = 2;
			this.toolTip1.SetToolTip(this.classTreeView, "Choose class or field to change mapping");
			this.classTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.classTreeView_AfterSelect);
			// 
			// comboBoxProjects
			// 
			this.comboBoxProjects.DisplayMember = "DisplayName";
			this.comboBoxProjects.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpProvider1.SetHelpKeyword(this.comboBoxProjects, "Project");
            this.helpProvider1.SetHelpNavigator(this.comboBoxProjects, System.Windows.Forms.HelpNavigator.Topic);
			this.comboBoxProjects.Location = new System.Drawing.Point(0, 28);
			this.comboBoxProjects.Name = "comboBoxProjects";
			this.helpProvider1.SetShowHelp(this.comboBoxProjects, true);
			this.comboBoxProjects.Size = new System.Drawing.Size(183, 21);
			this.comboBoxProjects.TabIndex = 0;
			this.toolTip1.SetToolTip(this.comboBoxProjects, "Choose Project");
			this.comboBoxProjects.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
						this.refreshToolBarButton});
			this.toolBar1.DropDownArrows = true;
			this.helpProvider1.SetHelpKeyword(this.toolBar1, "Toolbar");
            this.helpProvider1.SetHelpNavigator(this.toolBar1, System.Windows.Forms.HelpNavigator.Topic);
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.helpProvider1.SetShowHelp(this.toolBar1, true);
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(183, 28);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// refreshToolBarButton
			// 
			this.refreshToolBarButton.Name = "refreshToolBarButton";
			this.refreshToolBarButton.Text = "Reload";
			this.refreshToolBarButton.ToolTipText = "Refresh View";
			// 
			// mappingPanel
			// 
			this.mappingPanel.Controls.Add(this.buttonDone);
			this.mappingPanel.Controls.Add(this.panelMappingMain);
			this.mappingPanel.Controls.Add(this.labelNote);
			this.mappingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mappingPanel.Location = new System.Drawing.Point(192, 0);
			this.mappingPanel.Name = "mappingPanel";
			this.mappingPanel.Size = new System.Drawing.Size(583, 376);
			this.mappingPanel.TabIndex = 2;
			
			// 
			// buttonDone
			// 
			this.buttonDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonDone.Location = new System.Drawing.Point(501, 348);
			this.buttonDone.Name = "buttonDone";
			this.buttonDone.Size = new System.Drawing.Size(75, 23);
			this.buttonDone.TabIndex = 5;
			this.buttonDone.Text = "Done";
			this.buttonDone.UseVisualStyleBackColor = true;
			this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
			// 
			// panelMappingMain
			// 
			this.panelMappingMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelMappingMain.Location = new System.Drawing.Point(6, 26);
			this.panelMappingMain.Name = "panelMappingMain";
			this.panelMappingMain.Size = new System.Drawing.Size(577, 320);
			this.panelMappingMain.TabIndex = 4;
			// 
			// labelNote
			// 
			this.labelNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelNote.BackColor = System.Drawing.Color.Transparent;
			this.labelNote.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelNote.Location = new System.Drawing.Point(3, 5);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(577, 21);
			this.labelNote.TabIndex = 3;
			this.labelNote.Text = "         Note: All changes are reflected in the code immediately.";
			this.labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelContent
			// 
			this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelContent.Controls.Add(this.splitter1);
			this.panelContent.Controls.Add(this.mappingPanel);
			this.panelContent.Controls.Add(this.classViewPanel);
			this.panelContent.Location = new System.Drawing.Point(3, 66);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(775, 376);
			this.panelContent.TabIndex = 4;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(192, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 376);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// pictureBoxHeader
			// 
			this.pictureBoxHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.pictureBoxHeader.BackColor = System.Drawing.Color.White;
			this.pictureBoxHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.BackgroundImage")));
			this.pictureBoxHeader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.Image")));
			this.pictureBoxHeader.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxHeader.Name = "pictureBoxHeader";
			this.pictureBoxHeader.Size = new System.Drawing.Size(778, 60);
			this.pictureBoxHeader.TabIndex = 5;
			this.pictureBoxHeader.TabStop = false;
			// 
			// ClassViewControl
			// 
			this.Controls.Add(this.pictureBoxHeader);
			this.Controls.Add(this.panelContent);
			this.Name = "ClassViewControl";
			this.Size = new System.Drawing.Size(781, 445);
			this.classViewPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.mappingPanel.ResumeLayout(false);
			this.panelContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


        
		/// <summary>
		/// Activate this User Control.
		/// </summary>
		/// <param name="userControl">The user control to display.</param>
		/// <param name="metadata">Metadata containing the class and field selected in the VS UI.</param>
		internal void ActivateUserControl(UserControlDefs.VisibleUserControl userControl, VSMetadata metadata, string helpText)
		{        
            // Re-entrant calls during an activation are dropped rather than queued.
            if (inActivate) { return; }
            if (!shouldWeUpdate(metadata))
            {
                return;
            }

            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
			{
				// Raised before the drop-down and tree are touched, because setting SelectedIndex
				// or SelectedNode raises events whose handlers would otherwise forward them as
				// user actions.
				inActivate = true;
				actualMetadata = metadata;
				
                // Passing false lets UpdateCombobox decide for itself; its result tells
                // UpdateTreeView whether the tree must be rebuilt for a different project.
                bool comboboxSelectionUpdated = UpdateCombobox(metadata, false);
				UpdateTreeView(metadata, comboboxSelectionUpdated);

                // Assigned only after the tree update, so during that update actualProject still
                // holds the previous project.
                actualProject = metadata.Project;
				// The node chosen by UpdateTreeView or FillClassTree decides which child control
				// is shown.
				TreeNode treeNode = classTreeView.SelectedNode;
                if (treeNode == nonPersistentNode)
                {
                    mainCtrl.Visible = false;
					persistentUserControl.Visible = false;
                    nonPersistentUserControl.Visible = true;
					nonPersistentUserControl.ActivateUserControl(actualProject);
                }
                else if (treeNode == persistentNode)
                {
                    mainCtrl.Visible = false;
                    nonPersistentUserControl.Visible = false;
					persistentUserControl.Visible = true;
                    persistentUserControl.ActivateUserControl(actualProject);
                }
                else
                {
					nonPersistentUserControl.Visible = false;
					persistentUserControl.Visible = false;
					mainCtrl.Visible = true;
                    mainCtrl.SuspendLayout();
                    mainCtrl.ActivateUserControl(userControl, metadata, helpText);
					// HACK: Overwrite the help provider of this control with the one from mainCtrl,
					// otherwise there would be a root node 'ProTool' which is not the case in register mappings
					this.helpProvider1.HelpNamespace = mainCtrl.GetHelpProvider().HelpNamespace;
					mainCtrl.ResumeLayout();
					// Returns focus to the tree after the child control has been activated.
					classTreeView.Select();
				}
			}
			finally
			{
				inActivate = false;
				this.Cursor = oldCursor;
			}
		}
			

		/// <summary>
		/// Changes started by this control are accepted before any filtering. Otherwise, projects
		/// that are unsupported, web sites or J# are rejected and the current display is kept; a
		/// null project passes this filter.
		/// </summary>
		internal virtual bool shouldWeUpdate(VSMetadata newMetadata)
		{
			if (inComboBoxProjectChanged)
				return true;

			if (inTreeViewSelectionChanged)
				return true;


			VAProject vaProject = newMetadata.Project;
			if (vaProject != null)
			{
				if (!vaProject.IsSupportedProjectType())
					return false;
				if (vaProject.IsWebSite())
					return false;
				if (vaProject.IsJSharp())
					return false;
            }

			// The first activation is always accepted.
			if (actualMetadata == null || actualProject == null)
				return true;

			if (actualProject != newMetadata.Project)
				return true;


			// For the same project, metadata without a code element is rejected; for example, an
			// event for the active project that selects no class leaves the view unchanged.
			if (newMetadata.DteCodeElement == null)
				return false;

			return true;
		}


        /// <summary>
        /// Updates the tree view content with the content of the newly activated user control.
        /// </summary>
        /// <param name="metadata">The newly activated metadata.</param>
        /// <param name="comboboxSelectionUpdated">Whether the selection in this control's dropdown box has been updated.</param>
        private void UpdateTreeView( VSMetadata metadata, bool comboboxSelectionUpdated )
        {
            // The tree is rebuilt only when the drop-down switched projects; otherwise the
            // existing nodes are reused.
            if( comboboxSelectionUpdated )
                FillClassTree( metadata, false );

            //if this control has initiated the change, skip the rest of refreshing the tree.
            if (inTreeViewSelectionChanged)
                return;

            // Selections are compared by full name. A root node or no selection counts as an empty
            // name.
            String currentSelection = "";
            //is the persistent or non persistent node selected, then it has no tag
            if (classTreeView.SelectedNode != null && classTreeView.SelectedNode != persistentNode && classTreeView.SelectedNode != nonPersistentNode )
                currentSelection = ((IProjectClassOrField)classTreeView.SelectedNode.Tag).FullName;
            
            String newselection = "";
            if ( metadata.DteCodeElement != null )
                newselection = metadata.DteCodeElement.FullName;

            // An unchanged selection only needs an icon update.
            if (currentSelection.Equals(newselection))
            {
                UpdateTreeIcons();
                return;
            }

            UpdateTreeSelection(newselection);

        }

        /// <summary>
        /// Update the tree selection to the newly selected mapped element in the model.
        /// </summary>
        /// <param name="newselection"></param>
        private void UpdateTreeSelection( String newselection )
        {
            // Empty means the metadata carried no code element, so the current selection is kept.
            if (newselection == null || newselection.Equals(""))
                return;

            TreeNode newSelectedNode = null;
            TreeNode classNode;
            // Only persistent classes and their fields are searched. A full name that is not in
            // the tree leaves the selection as it is.
            foreach( TreeNode c  in persistentNode.Nodes )
            {
                classNode = (TreeNode)c;
                if ( ((IProjectClassOrField)classNode.Tag).FullName.Equals(newselection) )
                    newSelectedNode = classNode;

                // A matching field replaces a class match found on the same class node.
                foreach (TreeNode f in classNode.Nodes)
                {
                    if (((IProjectClassOrField)f.Tag).FullName.Equals(newselection) )
                    {
                        newSelectedNode = f;
                        break;
                    }
                }

                if (newSelectedNode != null)
                    break;
            }


            if (newSelectedNode != null)
            {
                newSelectedNode.EnsureVisible();
                // Setting SelectedNode raises AfterSelect, which is ignored when this runs inside
                // ActivateUserControl.
                classTreeView.SelectedNode = newSelectedNode;
            }

        }


        private void UpdateTreeIcons()
        {
        }

        /// <summary>
        /// Updates the content of the project drop-down box.
        /// </summary>
        /// <param name="metadata">The metadata that has to be displayed.</param>
        /// <param name="force">If set to true, the content will always be updated. If false, it will be updated dependent on the 
        /// incoming metadata and the already set content of the drop down.</param>
        /// <returns></returns>
        private Boolean UpdateCombobox( VSMetadata metadata, bool force )
		{         
            // Without a project, the drop-down is left untouched and no rebuild of the tree is
            // signalled.
            if( metadata.Project == null )
                return false;

            Boolean updated = force || inComboBoxProjectChanged;

	        // if this ClassView didn't initiate the selection change
	        // check if the selection has really changed. (because eg. a property has been changed)
            if (!updated)
            {
                try
                {
                    // An empty list, or a selected item whose stored unique name differs from the
                    // incoming project, means the drop-down is stale.
                    if (comboBoxProjects.Items.Count == 0)
                        updated = true;
                    else if( comboBoxProjects.SelectedItem != null && !metadata.Project.DteProject.UniqueName.Equals(((ComboBindingProjectName)comboBoxProjects.SelectedItem).fullname))
                        updated = true;
                }
                catch (Exception)
                {
                    // Any exception while reading the project or the selected item is treated as a
                    // change, so the list is rebuilt.
                    updated = true;            
                }
            }

            if ( updated )
            {               
                // The list is filled from every project in the add-in's current solution, not only
                // from the incoming one.
                VASolution solution = VSAddin.OpenAccessAddin80.TheAddin.Solution;

                comboBoxProjects.Items.Clear();
                comboBoxProjects.Sorted = true;

                int index;
                foreach (VAProject prj in solution.GetProjects())
                {
                    if (prj.IsSupportedProjectType() && prj.IsWebSite() == false && prj.IsEnabled())
                    {
                        // The item keeps the DTE unique name for later comparisons; the visible
                        // text comes from DisplayName through DisplayMember.
                        index = comboBoxProjects.Items.Add(new ComboBindingProjectName(prj.Name, prj.DteProject.UniqueName));
                        // Compared by reference against the incoming project to pick the entry to
                        // select.
                        if (prj == metadata.Project)
                            comboBoxProjects.SelectedIndex = index;
                    }
                }            
            }

            // True whenever the list was rebuilt, whether forced, started here, or found stale.
            return updated;
		}


        /// <summary>
        /// Fills the node of persistent classes with the classes of the project.
        /// </summary>
        /// <param name="metadata">Metadata containing project and code information for further operations.</param>
        /// <param name="refresh">If false, the last project content will be loaded. If true, a refresh 
        /// (using mapping repository to update project content file and loading new project content) will 
        /// be done</param>
		internal virtual void FillClassTree( VSMetadata metadata, bool refresh )
		{
			
            // A refresh resets MdProjectHelper and re-runs solution opening before the content is
            // reloaded, then forces the drop-down to rebuild.
            if (refresh)
            {
                MdProjectHelper.Reset();
                if (metadata.Project != null)
                {
                    metadata.Project.Solution.SolutionOpened();
                    //update combobox because of probably changed mapping state (update fullname,supported state and so on)
                    UpdateCombobox(metadata, true);
                }
            }

			// The class and field nodes are recreated below, so a selected class or field is
			// remembered by full name and matched again against the new nodes.
			TreeNode currentSelection = classTreeView.SelectedNode;
			String selectionFullname = "";
			if (currentSelection != null) 
			{
				if( currentSelection != persistentNode && currentSelection != nonPersistentNode )
				{
					selectionFullname = ((IProjectClassOrField)currentSelection.Tag).FullName;
					currentSelection = null;
				}
				else if (refresh) 
				{
					// On refresh a selected root node is dropped, so the fallback below chooses
					// again.
					classTreeView.SelectedNode = null;					
				}
			}

			persistentNode.Nodes.Clear();

			VAProject project = metadata.Project;
			if( project != null ) 
			{

				// Loaded with the refresh flag. Only persistent classes and structs get nodes;
				// other class types are skipped.
				SortedList list = project.GetProjectContent(refresh);
				foreach (ProjectClass projectClass in list.Values)
				{
                    if (projectClass.ClassType == ProjectClass.ClassTypes.PersistentClass || 
                        projectClass.ClassType == ProjectClass.ClassTypes.PersistentStruct)
					{
						TreeNode classNode = new TreeNode();
						classNode.Text = projectClass.DisplayName;
						classNode.Tag = projectClass;

						if (projectClass.FullName.Equals(selectionFullname))
						{
							currentSelection = classNode;
						}

						persistentNode.Nodes.Add(classNode);

						if (projectClass.Fields != null)
						{
							foreach (ProjectClassField fieldItem in projectClass.Fields.Values)
							{
								TreeNode fieldNode = new TreeNode();
								fieldNode.Text = fieldItem.DisplayName;
								fieldNode.Tag = fieldItem;

								if (fieldItem.FullName.Equals(selectionFullname))
								{
									currentSelection = fieldNode;
								}

								classNode.Nodes.Add(fieldNode);
                                // Transient fields get image 16 and all other fields image 26.
                                if (fieldItem.Transient)
                                {
                                    fieldNode.ImageIndex = fieldNode.SelectedImageIndex = 16;
                                }
                                else
                                {
                                    fieldNode.ImageIndex = fieldNode.SelectedImageIndex = 26;
                                }

							}
						}

					}
				}
			}

			// Class icons are set after all nodes exist.
			UpdateClassTreeFilter();

			// A rematched node, or a root node, is still attached to the tree; otherwise the
			// selection is cleared.
			if (currentSelection != null && currentSelection.TreeView != null) 
			{
				classTreeView.SelectedNode = currentSelection;
				classTreeView.SelectedNode.EnsureVisible();
			} 
			else 
			{
				classTreeView.SelectedNode = null;
			}

			if (classTreeView.SelectedNode == null)
			{
				// If nothing is selected, Persistent is chosen when it has classes, otherwise
				// Non-Persistent. Outside ActivateUserControl this raises AfterSelect and
				// activates the matching child control.
				classTreeView.SelectedNode = persistentNode.Nodes.Count > 0 ? persistentNode : nonPersistentNode;
			}

			
            
			persistentNode.Expand();
		}


		/// <summary>
		/// Sets each class node's icon by its class type; the switch also covers types that
		/// FillClassTree does not add.
		/// </summary>
		private void UpdateClassTreeFilter() 
		{
			ArrayList itemsToRemove = new ArrayList();

			foreach(TreeNode treeNode in persistentNode.Nodes) 
			{
				ProjectClass projectClass = treeNode.Tag as ProjectClass;
				if( projectClass != null ) 
				{
					switch(projectClass.ClassType)
					{
						case ProjectClass.ClassTypes.PersistentClass:
                            treeNode.ImageIndex = treeNode.SelectedImageIndex = 18;
							break;
						case ProjectClass.ClassTypes.TransientClass:
                            treeNode.ImageIndex = treeNode.SelectedImageIndex = 0;
							break;
                        case ProjectClass.ClassTypes.PersistentStruct:
                            treeNode.ImageIndex = treeNode.SelectedImageIndex = 31;
							break;
                        case ProjectClass.ClassTypes.TransientStruct:
                            treeNode.ImageIndex = treeNode.SelectedImageIndex = 30;
							break;
                        case ProjectClass.ClassTypes.ObjectId:
                            treeNode.ImageIndex = treeNode.SelectedImageIndex = 19;
							break;
					}
				}
			}

			foreach(TreeNode node in itemsToRemove) 
			{
				node.Nodes.Remove(node);				
			}
		}

		private void classTreeView_AfterSelect( object sender, TreeViewEventArgs e )
		{
			// Selections made by ActivateUserControl itself are not forwarded.
			if (inActivate)
				return;

			try 
			{
				inTreeViewSelectionChanged = true;
                SuspendLayout();
				// The mapping panel is hidden while the child controls are switched and is shown
				// and repainted in finally, even after an error.
				mappingPanel.Hide();
				TreeNode treeNode = classTreeView.SelectedNode;
                if (treeNode == nonPersistentNode)
                {
                    mainCtrl.Visible = false;
                    persistentUserControl.Visible = false;
                    nonPersistentUserControl.Visible = true;
					nonPersistentUserControl.ActivateUserControl(actualProject);
                }
                else if (treeNode == persistentNode)
                {
                    mainCtrl.Visible = false;
                    nonPersistentUserControl.Visible = false;
					persistentUserControl.ActivateUserControl(actualProject);
                    persistentUserControl.Visible = true;
                }
                else
                {
                    nonPersistentUserControl.Visible = false;
					persistentUserControl.Visible = false;
					mainCtrl.Visible = true;
                    // Class and field nodes carry an IProjectClassOrField tag whose full name
                    // identifies the element for the manager.
                    string fullname = ((IProjectClassOrField)treeNode.Tag).FullName;
					AddinUserControlManager.ActivateUserControl(actualProject, fullname);
					classTreeView.Select();
				}
			}
			catch (Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}
			finally
			{
				inTreeViewSelectionChanged = false;
				ResumeLayout();
				mappingPanel.Show();
                mappingPanel.Update();
			}
		}

		
		private void toolBar1_ButtonClick( object sender, ToolBarButtonClickEventArgs e )
		{
			// Toolbar clicks are ignored during an activation and before any metadata has arrived.
			if (inActivate)
				return;
			try
			{
				//treeview not initialized, we do not have a metadata to update it
				if (actualMetadata == null)
					return;				

				// The refresh button reloads the project content; any other button would rebuild
				// from the cached content.
				bool refresh = (e.Button == refreshToolBarButton);
				FillClassTree(actualMetadata, refresh);
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{			
			if (inActivate)
				return;

			try
			{
				// Raised before forwarding so that the resulting activation is accepted and
				// rebuilds the drop-down.
				inComboBoxProjectChanged = true;
				
				// Holds the DTE unique name stored when the list was filled.
				String fullname = ((ComboBindingProjectName)comboBoxProjects.SelectedItem).fullname;

				// if activated manually, but the activated project is already the active project, do nothing
				try
				{
                    // Picking the project that is already shown does nothing, but finally still
                    // clears the flag.
                    if (actualProject != null && actualProject.DteProject.FullName.Equals(fullname))
						return;
				}
				catch (System.Runtime.InteropServices.COMException)
				{
                    // If reading the active project throws a COM error, it is cleared and
                    // activation goes ahead.
                    actualProject = null;
				}

			    // Activation is requested for the project alone, with no class or field name.
			    AddinUserControlManager.ActivateUserControl(fullname, null);
			}
			catch( Exception ex )
			{
				ExceptionHelper.HandleException(ex);
			}
			finally
			{
				inComboBoxProjectChanged = false;
			}
		}


		/// <summary>
		/// Drop-down item pairing the text shown through DisplayMember with the project's DTE
		/// unique name.
		/// </summary>
		struct ComboBindingProjectName
		{
			string displayName;
			public String fullname;
			public ComboBindingProjectName(String displayName, String fullname)
			{
				this.displayName = displayName;
                this.fullname = fullname;
			}
			public String DisplayName
			{
				get 
				{
					return displayName;
				}
			}
		}

        /// <summary>
        /// Rebuilds the tree from the last metadata without reloading the content, so the current
        /// selection is kept by full name.
        /// </summary>
        private void mainCtrl_PersistentStatusChanged(object sender, EventArgs e)
        {
            FillClassTree(actualMetadata, false);
        }

        private void buttonDone_Click(object sender, EventArgs e)
        {
            // Done closes the whole tool window.
            ToolWindowManager.CloseToolWindow();
        }	
    }
}
