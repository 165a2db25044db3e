/*
 * Windows Forms panel for a selected class. It has a persistent check box, an extent check box,
 * and tabs for class mapping, fetch groups and indexes. ActivateUserControl loads state from the
 * metadata with change events suppressed and records the loaded values as the old* baseline. User
 * edits to the check boxes or to the mapping child call WritePersistentFlags. That method rewrites
 * attributes only when something differs from the baseline, then adds the class to or removes it
 * from the metadata project and saves. ShowClassMapping adds the fetch group and index tabs only
 * while the class is persistent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Utility;
using Telerik.OpenAccess.Sdk.Addin.Model;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;
using VSLangProj;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Index;
using Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Class;



namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	internal class ClassUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by ActivateUserControl. ShowClassMapping shows the mapping controls and adds the
		/// tabs only when this is true.
		/// </summary>
		bool hasClassMapping = false;
		private System.Windows.Forms.CheckBox CheckBoxHasExtent;
		private System.Windows.Forms.CheckBox CheckBoxPersistent;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// While true, the change handlers skip writing, so check box updates made by code do not
		/// write to files.
		/// </summary>
		bool suppressChangeEvent = false; //answers the question if the events on the ClassControl should work
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TabControl tabControlMapping;
		private System.Windows.Forms.TabPage tabClassMapping;
		private System.Windows.Forms.TabPage tabFetchGroup;
		private System.Windows.Forms.TabPage tabIndex;
		VSMetadata metadata = null;
		private Index.IndexControl indexCtrl;
		private FetchGroup.FetchGroupControl fetchGroupCtrl;
		private ClassMappingUserControl classMappingUserControl;
		private IContainer components;

		// For initialization of the form.
		bool oldPersistent = false;
		/// <summary>
		/// Baseline values from the last load or successful write. WritePersistentFlags compares
		/// against them to decide whether anything needs to be written.
		/// </summary>
		bool oldExtent = false;
		string oldAppIdClass = null;
		string oldSingleIdField = null;
		string oldVersionField = null;

	    public event System.EventHandler PersistentStatusChanged;

		/// <summary>
		/// Starts true, and nothing in this class assigns it. So ActivateUserControl always takes
		/// the mapping branch and hides the extent box.
		/// </summary>
		private bool voa = true;

		public ClassUserControl()
		{
			InitializeComponent();
			helpProvider1.HelpNamespace = "http://help.example/help/openaccess-orm/mapping-properties-class.html";

            // After designer setup, switches to DPI scaling with a 96 DPI base so the layout
            // scales with display settings.
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ResumeLayout(false);

			// Edits in the mapping child are routed through this handler into
			// WritePersistentFlags.
			classMappingUserControl.changedEventHandler += new EventHandler(classMappingUserControl_changedEventHandler);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.tabControlMapping = new System.Windows.Forms.TabControl();
            this.tabClassMapping = new System.Windows.Forms.TabPage();
            this.classMappingUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Class.ClassMappingUserControl();
            this.CheckBoxHasExtent = new System.Windows.Forms.CheckBox();
            this.CheckBoxPersistent = new System.Windows.Forms.CheckBox();
            this.tabIndex = new System.Windows.Forms.TabPage();
            this.indexCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Index.IndexControl();
            this.tabFetchGroup = new System.Windows.Forms.TabPage();
            this.fetchGroupCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup.FetchGroupControl();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControlMapping.SuspendLayout();
            this.tabClassMapping.SuspendLayout();
            this.tabIndex.SuspendLayout();
            this.tabFetchGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMapping
            // 
            this.tabControlMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMapping.Controls.Add(this.tabClassMapping);
            this.tabControlMapping.Location = new System.Drawing.Point(0, 0);
            this.tabControlMapping.Name = "tabControlMapping";
            this.tabControlMapping.SelectedIndex = 0;
            this.tabControlMapping.Size = new System.Drawing.Size(383, 504);
            this.tabControlMapping.TabIndex = 0;
            // 
            // tabClassMapping
            // 
            this.tabClassMapping.Controls.Add(this.classMappingUserControl);
            this.tabClassMapping.Controls.Add(this.CheckBoxHasExtent);
            this.tabClassMapping.Controls.Add(this.CheckBoxPersistent);
            this.tabClassMapping.Location = new System.Drawing.Point(4, 22);
            this.tabClassMapping.Name = "tabClassMapping";
            this.tabClassMapping.Size = new System.Drawing.Size(375, 478);
            this.tabClassMapping.TabIndex = 0;
            this.tabClassMapping.Text = "Class Mapping";
            // 
            // classMappingUserControl
            // 
            this.classMappingUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.classMappingUserControl.Location = new System.Drawing.Point(8, 40);
            this.classMappingUserControl.Name = "classMappingUserControl";
            this.classMappingUserControl.Size = new System.Drawing.Size(357, 426);
            this.classMappingUserControl.TabIndex = 7;
            // 
            // CheckBoxHasExtent
            // 
            this.helpProvider1.SetHelpKeyword(this.CheckBoxHasExtent, "HasExtent");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxHasExtent, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxHasExtent.Location = new System.Drawing.Point(206, 16);
            this.CheckBoxHasExtent.Name = "CheckBoxHasExtent";
            this.helpProvider1.SetShowHelp(this.CheckBoxHasExtent, true);
            this.CheckBoxHasExtent.Size = new System.Drawing.Size(119, 16);
            this.CheckBoxHasExtent.TabIndex = 6;
            this.CheckBoxHasExtent.Text = "&HasExtent";
            this.CheckBoxHasExtent.CheckedChanged += new System.EventHandler(this.CheckBoxHasExtent_CheckedChanged);
            // 
            // CheckBoxPersistent
            // 
            this.CheckBoxPersistent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider1.SetHelpKeyword(this.CheckBoxPersistent, "Persistent");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxPersistent, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxPersistent.Location = new System.Drawing.Point(8, 16);
            this.CheckBoxPersistent.Name = "CheckBoxPersistent";
            this.helpProvider1.SetShowHelp(this.CheckBoxPersistent, true);
            this.CheckBoxPersistent.Size = new System.Drawing.Size(180, 16);
            this.CheckBoxPersistent.TabIndex = 5;
            this.CheckBoxPersistent.Text = "Make this class &persistent";
            this.toolTip1.SetToolTip(this.CheckBoxPersistent, "Mark class as persistent. Only persistent classes can be stored in a database.");
            this.CheckBoxPersistent.CheckedChanged += new System.EventHandler(this.CheckBoxPersistent_CheckedChanged);
            // 
            // tabIndex
            // 
            this.tabIndex.Controls.Add(this.indexCtrl);
            this.tabIndex.Location = new System.Drawing.Point(4, 22);
            this.tabIndex.Name = "tabIndex";
            this.tabIndex.Size = new System.Drawing.Size(362, 430);
            this.tabIndex.TabIndex = 1;
            this.tabIndex.Text = "Index";
            // 
            // indexCtrl
            // 
            this.indexCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.indexCtrl.Location = new System.Drawing.Point(0, 0);
            this.indexCtrl.Name = "indexCtrl";
            this.indexCtrl.Size = new System.Drawing.Size(530, 360);
            this.indexCtrl.TabIndex = 0;
            // 
            // tabFetchGroup
            // 
            this.tabFetchGroup.Controls.Add(this.fetchGroupCtrl);
            this.tabFetchGroup.Location = new System.Drawing.Point(4, 22);
            this.tabFetchGroup.Name = "tabFetchGroup";
            this.tabFetchGroup.Size = new System.Drawing.Size(362, 430);
            this.tabFetchGroup.TabIndex = 1;
            this.tabFetchGroup.Text = "Fetch Group";
            // 
            // fetchGroupCtrl
            // 
            this.fetchGroupCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fetchGroupCtrl.Location = new System.Drawing.Point(0, 0);
            this.fetchGroupCtrl.Name = "fetchGroupCtrl";
            this.fetchGroupCtrl.Size = new System.Drawing.Size(530, 360);
            this.fetchGroupCtrl.TabIndex = 0;
            // 
            // ClassUserControl
            // 
            this.Controls.Add(this.tabControlMapping);
            this.Name = "ClassUserControl";
            this.Size = new System.Drawing.Size(383, 504);
            this.tabControlMapping.ResumeLayout(false);
            this.tabClassMapping.ResumeLayout(false);
            this.tabIndex.ResumeLayout(false);
            this.tabFetchGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If reading the attributes fails, both boxes are disabled, their checked state is left as
		/// it was, and the baseline becomes not persistent and no extent.
		/// </summary>
		void SetControls(VSMetadata metadata) {
			bool hasPersistent = false;
			bool hasExtent = false;
			if (PersistentAttributeManager.GetPersistentAttributes(metadata, ref hasPersistent, ref hasExtent) == true) {
				CheckBoxPersistent.Checked = hasPersistent;
				CheckBoxHasExtent.Checked = hasExtent;
				CheckBoxHasExtent.Enabled = true;
				CheckBoxPersistent.Enabled = true;
			} else {
				CheckBoxHasExtent.Enabled = false;
				CheckBoxPersistent.Enabled = false;
			}
			this.oldPersistent = hasPersistent;
			this.oldExtent = hasExtent;
			oldAppIdClass = "";
		}

		/// <summary>
		/// Activates/updates this UI with the current metadata.
		/// </summary>
		/// <param name="metadata"></param>
		public void ActivateUserControl(VSMetadata metadata)
		{
			// The finally block clears suppressChangeEvent even if a child control throws, so
			// later user edits are not ignored.
			try {
				this.metadata = metadata;
				suppressChangeEvent = true;
				SetControls(this.metadata);
				if (voa) {
					hasClassMapping = true;
					ShowClassMapping();
					this.CheckBoxHasExtent.Visible = false;

					this.classMappingUserControl.ActivateUserControl(this.metadata);
					// The mapping baseline is taken after the child loads, so the first user edit
					// is compared against what was shown.
					this.oldAppIdClass = classMappingUserControl.AppIdClassName;
					this.oldSingleIdField = classMappingUserControl.SingleIdField;
					this.oldVersionField = classMappingUserControl.GetVersionField(true);

					// The fetch group and index children load only for persistent classes, because
					// ShowClassMapping removes their tabs otherwise.
					if (this.CheckBoxPersistent.Checked) {
						//we don't need index/fg information for non persistent classes
						this.fetchGroupCtrl.SuspendLayout();
						this.fetchGroupCtrl.Dock = DockStyle.Fill;
						this.fetchGroupCtrl.ActivateUserControl(this.metadata);
						this.fetchGroupCtrl.ResumeLayout();

						this.indexCtrl.SuspendLayout();
						this.indexCtrl.Dock = DockStyle.Fill;
						this.indexCtrl.ActivateUserControl(this.metadata);
						this.indexCtrl.ResumeLayout();
					}
				} else {
					hasClassMapping = false;
				}
			} finally {
				suppressChangeEvent = false;
			}
		}

		/// <summary>
		/// This method should never be called if the class is not a DomainClass.
		/// </summary>
		private void WritePersistentFlags()
		{
			// A class that stays non-persistent needs no write. A class that stays persistent
			// needs one only if the extent, app id class, single id field or version field differ
			// from the baseline. For example, persistent stays checked but the single id field
			// changes: the attributes are rewritten.
			bool needRewrite = true;

			if (oldPersistent == this.CheckBoxPersistent.Checked)
			{
				if (!oldPersistent) {
					needRewrite = false; //nothing has changed
				} else {
					if (oldExtent == this.CheckBoxHasExtent.Checked &&
						oldAppIdClass == classMappingUserControl.AppIdClassName &&
						oldSingleIdField == classMappingUserControl.SingleIdField &&
						oldVersionField == classMappingUserControl.GetVersionField(false)) {
						needRewrite = false; //nothing has changed
					}
				}
			}
			
			if (needRewrite)
			{
				vsCMElement kind = metadata.CodeElement.Kind;
				

				string appIdClassName = null;
				string singleIdField = null;
				string voaVersionField = null;
				if (classMappingUserControl != null) {
					appIdClassName = classMappingUserControl.AppIdClassName;
					singleIdField = classMappingUserControl.SingleIdField;
					voaVersionField = classMappingUserControl.GetVersionField(false);
				}
				// The voa argument is true only when the extent box is enabled but unchecked.
				bool ok = PersistentAttributeManager.WritePersistentFlagsToFile(
					metadata, CheckBoxPersistent.Checked, /*voa*/ CheckBoxHasExtent.Enabled &&  !CheckBoxHasExtent.Checked, false, appIdClassName, singleIdField, voaVersionField);
				
				// On failure, both boxes return to the baseline with events suppressed, so
				// restoring them does not start another write. The metadata project is not
				// touched.
				if (!ok) {
					suppressChangeEvent = true;
					this.CheckBoxPersistent.Checked = oldPersistent;
					this.CheckBoxHasExtent.Checked = oldExtent;
					suppressChangeEvent = false;
					return;
				}
				this.oldPersistent = CheckBoxPersistent.Checked;
				// A disabled extent box keeps its earlier baseline value.
				if (CheckBoxHasExtent.Enabled) {
					this.oldExtent = CheckBoxHasExtent.Checked;
				}
				if (classMappingUserControl != null) {
					this.oldAppIdClass = classMappingUserControl.AppIdClassName;
					this.oldSingleIdField = classMappingUserControl.SingleIdField;
					this.oldVersionField = classMappingUserControl.GetVersionField(false);
				}
				// Makes the metaclasses read the new data from file.
				metadata.SyncWithCodeModel();
				//This is a hack until we figure out how to get the VA model to refresh the primary keys.
				if (metadata.MdClass != null) {
					System.Threading.Thread.Sleep(100);
					metadata.MdClass._setPrimaryKeyFields();
				}
			}

			// When persistent, the metadata project is asked to add the class only when a lookup
			// by full name finds none, and the lookup is repeated afterwards. When not persistent,
			// the class is removed and MdClass is cleared. The project is saved only if the add or
			// remove reports success.
			bool allOK = true;
			if (this.CheckBoxPersistent.Checked) {
				if (metadata.MdClass == null) { //Don't even try to add the class to VA - if it's already persistent
					metadata.MdClass = MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
					if (metadata.MdClass == null) {
						allOK = metadata.MdProject.addClassOrInterface(metadata.CodeElement.FullName);
						metadata.MdClass = MdClassHelper.GetMdClassByFullName(metadata.MdProject, metadata.CodeElement.FullName);
					}
				}
			} else {
				allOK = metadata.MdProject.removeClassOrInterface(metadata.CodeElement.FullName);
				metadata.MdClass = null;
			}
			if (allOK) {
				MdProjectHelper.SaveMdProject(metadata);
			} else {
				MyMessageBox.UnexpectedError("Changing configuration file failed. Add/removing class to file failed.", null);
			}
		}
		
		private void CheckBoxPersistent_CheckedChanged(object sender, System.EventArgs e) {
			try {
				// The IDE error list is cleared on every check change, including changes made with
				// events suppressed.
				BuildOutput bo = new BuildOutput((_DTE)this.metadata.Project.DteProject.DTE);
				bo.ClearErrorList();

				if (!suppressChangeEvent) {
					//WORKAROUND if person checks on make class persistent, automatically activate the extent.
					//Before: person had to set extent manually
					//Reason: PrimaryKey field exception if extent is not enabled and class is persistent
					if (this.CheckBoxPersistent.Checked) {
						// Setting the extent while suppressed keeps the extent handler from
						// writing separately. The single write below covers both boxes.
						suppressChangeEvent = true;
						this.CheckBoxHasExtent.Checked = true;
						suppressChangeEvent = false;
					}
					//End of workaround

					this.WritePersistentFlags();
					// After writing, the metadata is recompiled and the children reload, so the
					// tabs show the new persistent state.
					MdProjectHelper.CompileProjectMetadata(this.metadata, true, false);

					if (CheckBoxPersistent.Checked) {
						this.classMappingUserControl.ActivateUserControl(metadata);
						this.fetchGroupCtrl.ActivateUserControl(metadata);
						this.indexCtrl.ActivateUserControl(metadata);
					}
				}
				// Tab visibility is updated even for suppressed changes. PersistentStatusChanged
				// is raised only for user changes.
				this.ShowClassMapping();
				if ((!suppressChangeEvent) && (PersistentStatusChanged != null))
					PersistentStatusChanged(sender, e);
			} catch (Exception ex) {
				// Exceptions go to the shared handler instead of escaping the WinForms event.
				ExceptionHelper.HandleException(ex);
			}
		}

		private void AppIdClassNameChanged(object sender, System.EventArgs e) {
			if (!suppressChangeEvent) {
				try {
					this.WritePersistentFlags();
				} catch (Exception ex) {
					ExceptionHelper.HandleException(ex);
				}
			}
		}

		/// <summary>
		/// The Contains checks add each tab page at most once, so repeated calls do not duplicate
		/// pages. A non-persistent class hides the mapping control and extent box and removes both
		/// tabs.
		/// </summary>
		private void ShowClassMapping()
		{
			if (CheckBoxPersistent.Checked)
			{
				if (hasClassMapping)
				{
					//mapping only
					classMappingUserControl.Visible = true;
					fetchGroupCtrl.Visible = true;

					// add these two tab pages only if necessary
					if (!tabControlMapping.Controls.Contains(tabFetchGroup)) {
						tabFetchGroup.SuspendLayout();
						tabControlMapping.Controls.Add(tabFetchGroup);
						tabFetchGroup.ResumeLayout(false);
					}

					if (!tabControlMapping.Controls.Contains(tabIndex)) {
						tabIndex.SuspendLayout();
						tabControlMapping.Controls.Add(tabIndex);
						tabIndex.ResumeLayout(false);
					}
				}
				if (!voa)
				{
					CheckBoxHasExtent.Visible = true;
				}
			}
			else
			{
				classMappingUserControl.Visible = false;
				CheckBoxHasExtent.Visible = false;
				//remove these two tab pages
				if (tabControlMapping.Controls.Contains(tabFetchGroup)) {
					tabFetchGroup.SuspendLayout();
					tabControlMapping.Controls.Remove(tabFetchGroup);
					tabFetchGroup.ResumeLayout(false);
				}

				if (tabControlMapping.Controls.Contains(tabIndex)) {
					tabIndex.SuspendLayout();
					tabControlMapping.Controls.Remove(tabIndex);
					tabIndex.ResumeLayout(false);
				}
			}
		}

		private void CheckBoxHasExtent_CheckedChanged(object sender, System.EventArgs e) {
			// Like the other change handlers, this writes flags only for user edits and sends any
			// exception to the shared handler.
			if (!suppressChangeEvent) {
				try {
					this.WritePersistentFlags();
				} catch (Exception ex) {
					ExceptionHelper.HandleException(ex);
				}
			}
		}


		//PrimaryKeyCombo_AppIdClassName, DropDownList_SingleIdField, CB_Voa_Version
		private void classMappingUserControl_changedEventHandler(object sender, System.EventArgs e) 
		{
			if (!suppressChangeEvent) {
				try {
					this.WritePersistentFlags();
				} catch (Exception ex) {
					ExceptionHelper.HandleException(ex);
				}
			}
		}
		public HelpProvider GetHelpProvider()
		{
			// Exposes the help provider that links the check boxes to their help keywords.
			return helpProvider1;
		}
	}
}
