/*
 * Hosts an index editor for one persistent class: a grid with one row per field of category 4 or 5
 * and one column per index of the class, plus Unique and Cluster checkboxes and Add and Remove
 * buttons. ActivateUserControl must run first, since it stores the metadata and class that the
 * other handlers read. Clicking a cell binds the checkboxes to that column's index through
 * MdCheckBox wrappers. Each checkbox change, add or remove saves the project through
 * MdProjectHelper, and add and remove rebuild the grid from the class. Activation, cell clicks and
 * saves pass their errors to ExceptionHelper.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Index
{
	/// <summary>
	/// Summary description for IndexControl.
	/// </summary>
	internal class IndexControl : CustomGridUserControl
	{
		private const string title = "Index";
	
		private CheckBox chkUnique;
		private CheckBox chkCluster;
		private GroupBox grbIndexSettings;
      
        private System.ComponentModel.IContainer components;
        private GroupBox gbIndexDetails;
        private Button indexAddButton;
        private Button indexRemoveButton;
        /// <summary>
        /// Wrappers that tie chkUnique and chkCluster to the selected index; null until a cell
        /// click or an add creates them, and replaced when the selection moves to another index.
        /// </summary>
        private MdCheckBox mdChkUnique;
        private MdCheckBox mdChkClustered;

		public IndexControl():base(title)
		{
			InitializeComponent();
            helpProvider1.HelpNamespace = "http://docs.vendor.example/help/openaccess-orm/mapping-properties-index.html";

		}
       
        public void ActivateUserControl(VSMetadata _metadata)
        {
            try
            {
                // metadata and mdClass live in the base control and are what every later handler
                // reads.
                metadata = _metadata;
                mdClass = _metadata.MdClass;
                VisibleControls(true);
                grbIndexSettings.Text = "Index Settings";
                if (mdClass != null)
                {   
                    DataBindToGrid(mdClass);
                   
					// Add stays disabled while there are no rows, because its click handler reads
					// the property list of the first row.
					if(bindingList != null)
					{
						indexAddButton.Enabled = (bindingList.Count == 0) ? false : true;
					}
					else
					{
						indexAddButton.Enabled = false;
					}
					// Nothing is selected yet, so Remove and the checkboxes wait for a cell click.
					indexRemoveButton.Enabled = false;
                    EnableControls(false);             
                }
            }
            catch (Exception e)
            {
                 
                ExceptionHelper.HandleException(e);
            }
		}
         
		protected override void EnableControls(bool enable)
		{
			chkCluster.Enabled = enable;
            chkUnique.Enabled = enable;
            
		}
        
        protected override void VisibleControls(bool visible)
        {
            chkCluster.Visible = visible;
            chkUnique.Visible = visible;
            grbIndexSettings.Visible = visible;
            indexRemoveButton.Visible = visible;
            indexAddButton.Visible = visible;
          
        }

        public override void onCellClicked(object sender, CellSelectedEventArgs ec)
        {
            try
            {
                bool exists = false;

                if (ec == null)
                    return;

                // The column's descriptor names the index and the row object names the field; both
                // casts assume the cell lies in an index column.
                IndexFieldPropertyDescriptor currentPropertyDescriptor =
                   (IndexFieldPropertyDescriptor)ec.PropertyDescriptor;

                IndexFieldDescriptor currentDescriptor =
                    (IndexFieldDescriptor)ec.Object;

                IMdIndex currentIndex = currentPropertyDescriptor.getMdIndex();

                if (currentDescriptor.getMdField() != null)
                {
                    // The wrappers are rebuilt only when they are bound to another index; clicking
                    // again on the same index keeps them and counts as existing.
                    if (!IsValidControlBind(currentIndex))
                    {
                       
                        DisposeControls();

						// Only fields in the same categories that setBindingList admits get
						// wrappers; otherwise exists stays false and the checkboxes end up
						// disabled.
						if(currentDescriptor.getMdField().getCategory()== 4 ||
							currentDescriptor.getMdField().getCategory() == 5 )
						{
							exists=CreateControls(currentIndex);
						}                      
                    }
                    else
                    {
                        exists = true;
                    }

                    grbIndexSettings.Text = "Index : " + currentIndex.getIndexName();
                }

                if (exists)
                {
                    EnableControls(true);
                }
                else
                {
                    EnableControls(false);
                    
                }
                // Remove is enabled once the first table style has more than one column style, so
                // a column beyond the first exists.
                if(dataGrid.TableStyles.Count > 0)
                {
                    indexRemoveButton.Enabled = (dataGrid.TableStyles[0].GridColumnStyles.Count > 1) ? true : false;
                }
            }
            catch (Exception ec1)
            {
               
                ExceptionHelper.HandleException(ec1);
            }
        }
        /// <summary>
        /// Releases both wrappers and detaches DataChangedEvent from them before new ones are made;
        /// the fields are then nulled, so a second call does nothing.
        /// </summary>
        private void DisposeControls()
        {
            if (this.mdChkUnique != null)
            {
                this.mdChkUnique.Dispose();
                this.mdChkUnique.changedEventHandler -= new EventHandler(DataChangedEvent);
                this.mdChkUnique = null;
            }


            if (this.mdChkClustered != null)
            {
                this.mdChkClustered.Dispose();
                this.mdChkClustered.changedEventHandler -= new EventHandler(DataChangedEvent);
                this.mdChkClustered = null;
            }
        }
        /// <summary>
        /// The Tag of chkCluster records which index the wrappers were last built for, and
        /// reference equality decides whether they can be reused.
        /// </summary>
        private bool IsValidControlBind(IMdIndex mdIndex)
        {
            if ((IMdIndex)(this.chkCluster.Tag) == mdIndex)
                return true;
            else
                return false;
        }
        /// <summary>
        /// The getters read from mdIndex, and the setters go through SetUnique/SetClustered, which
        /// write to the index held in the checkbox Tag. Returns false for a null index.
        /// </summary>
        private bool CreateControls(IMdIndex mdIndex)
        {
            if (mdIndex != null)
            {
                EnableControls(true);

                this.chkUnique.Tag = mdIndex;
                this.mdChkUnique = new MdCheckBox(this.chkUnique,
                    new MdCheckBox.GetMdValueCallback(mdIndex._getUnique),
                    new MdCheckBox.SetMdValueCallback(this.SetUnique));
                this.mdChkUnique.changedEventHandler += new EventHandler(DataChangedEvent);

                this.chkCluster.Tag = mdIndex;
                this.mdChkClustered = new MdCheckBox(this.chkCluster,
                    new MdCheckBox.GetMdValueCallback(mdIndex._getClustered),
                    new MdCheckBox.SetMdValueCallback(this.SetClustered));
                this.mdChkClustered.changedEventHandler += new EventHandler(DataChangedEvent);
               
            }
            else
            {
                EnableControls(false);            
                return false;
            }

            return true;
        }

		/// <summary>
		/// Saves the whole project after each change, whether it comes from a checkbox wrapper or
		/// from Add and Remove.
		/// </summary>
		public void DataChangedEvent(object sender,EventArgs e)
        {
            try
            {
                MdProjectHelper.SaveMdProject(this.metadata);
            }
            catch (Exception e1)
            {
                ExceptionHelper.HandleException(e1);
            }
		}

		/// <summary>
		/// Maps the grid's current cell to its column's descriptor; returns null and disables the
		/// checkboxes when that column's descriptor is not an IndexFieldPropertyDescriptor.
		/// </summary>
		private IndexFieldPropertyDescriptor GetSelectedFieldproperty()
		{
			int currentRow,currentColumn;

            DataGridTableStyle dataGridTableStyle;

			DataGridCell currentCell = dataGrid.CurrentCell;
			currentRow = currentCell.RowNumber;
			currentColumn = dataGrid.CurrentCell.ColumnNumber;

			dataGridTableStyle = dataGrid.TableStyles[0];

			IndexFieldPropertyDescriptor currentPropertyDescriptor =
				dataGridTableStyle.GridColumnStyles[currentColumn].PropertyDescriptor as IndexFieldPropertyDescriptor;
			if(currentPropertyDescriptor==null)
			{
	            EnableControls(false);                
			}

			return currentPropertyDescriptor;
		}
        
		/// <summary>
		/// Writes through the Tag rather than a captured index, so the setter targets whichever
		/// index chkUnique is bound to at the time of the change.
		/// </summary>
		private void SetUnique(IMdValue unique)
		{
			IMdIndex mdIndex = this.chkUnique.Tag as IMdIndex;
			if(mdIndex!=null)
			{
				mdIndex._setUnique(unique);
			}
		}

		/// <summary>
		/// Same as SetUnique for the clustered flag, reading the index from chkCluster's Tag.
		/// </summary>
		private void SetClustered(IMdValue clustered)
		{
			IMdIndex mdIndex = this.chkCluster.Tag as IMdIndex;
			if(mdIndex!=null)
			{
				mdIndex._setClustered(clustered);
			}
		}

		protected override FieldTypeDescriptor getFieldDescriptor(IMdField _mdField, IMdClass _mdClass, VSMetadata _metadata)
		{
			return new IndexFieldDescriptor(_mdField, _mdClass, _metadata);
		}

        /// <summary>
        /// Builds a fresh row list: each non-null actual field of category 4 or 5 becomes one
        /// IndexFieldDescriptor, whose GetProperties supplies the index columns; other fields get
        /// no row.
        /// </summary>
        public override void setBindingList(IMdClass _mdClass, VSMetadata _metadata)
		{
			IndexFieldDescriptor indexFieldDescriptor = null;
			IMdField mdField = null;
			bindingList = new GridBindingList();

			IEnumerator actuallFieldsEnum = _mdClass.getActualFieldList().GetEnumerator();

			while(actuallFieldsEnum.MoveNext())
			{
				mdField = (IMdField)actuallFieldsEnum.Current;
				if(mdField != null)
				{
					if(mdField.getCategory()== 4 ||
						mdField.getCategory() == 5 )
					{
						indexFieldDescriptor = new IndexFieldDescriptor(mdField, _mdClass, metadata);
						bindingList.Add(indexFieldDescriptor);
					}
				}
			}
			
		}

     #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbIndexDetails = new System.Windows.Forms.GroupBox();
            this.indexAddButton = new System.Windows.Forms.Button();
            this.indexRemoveButton = new System.Windows.Forms.Button();
            this.grbIndexSettings = new System.Windows.Forms.GroupBox();
            this.chkCluster = new System.Windows.Forms.CheckBox();
            this.chkUnique = new System.Windows.Forms.CheckBox();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbIndexDetails.SuspendLayout();
            this.grbIndexSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // gbIndexDetails
            // 
            this.gbIndexDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbIndexDetails.Controls.Add(this.indexAddButton);
            this.gbIndexDetails.Controls.Add(this.indexRemoveButton);
            this.gbIndexDetails.Controls.Add(this.grbIndexSettings);
            this.gbIndexDetails.Controls.Add(this.lblErrorMsg);
            this.gbIndexDetails.Controls.Add(this.dataGrid);
            this.gbIndexDetails.Location = new System.Drawing.Point(8, 56);
            this.gbIndexDetails.Name = "gbIndexDetails";
            this.gbIndexDetails.Size = new System.Drawing.Size(368, 296);
            this.gbIndexDetails.TabIndex = 10;
            this.gbIndexDetails.TabStop = false;
            this.gbIndexDetails.Text = "Index Details";
            // 
            // indexAddButton
            // 
            this.indexAddButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.indexAddButton.Location = new System.Drawing.Point(190, 264);
            this.indexAddButton.Name = "indexAddButton";
            this.indexAddButton.Size = new System.Drawing.Size(80, 24);
            this.indexAddButton.TabIndex = 2;
            this.indexAddButton.Text = "Add";
            this.indexAddButton.Click += new System.EventHandler(this.indexAddButton_Click);
            this.toolTip1.SetToolTip(this.indexAddButton, "create a new index on selected class");
            // 
            // indexRemoveButton
            // 
            this.indexRemoveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.indexRemoveButton.Location = new System.Drawing.Point(280, 264);
            this.indexRemoveButton.Name = "indexRemoveButton";
            this.indexRemoveButton.Size = new System.Drawing.Size(80, 24);
            this.indexRemoveButton.TabIndex = 2;
            this.indexRemoveButton.Text = "Remove";
            this.indexRemoveButton.Click += new System.EventHandler(this.indexRemoveButton_Click);
            this.toolTip1.SetToolTip(this.indexRemoveButton, "remove selected index from class");
            // 
            // grbIndexSettings
            // 
            this.grbIndexSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbIndexSettings.Controls.Add(this.chkCluster);
            this.grbIndexSettings.Controls.Add(this.chkUnique);
            this.grbIndexSettings.Location = new System.Drawing.Point(8, 168);
            this.grbIndexSettings.Name = "grbIndexSettings";
            this.grbIndexSettings.Size = new System.Drawing.Size(352, 88);
            this.grbIndexSettings.TabIndex = 1;
            this.grbIndexSettings.TabStop = false;
            this.grbIndexSettings.Text = "Index Settings";
            // 
            // chkCluster
            // 
            this.chkCluster.Location = new System.Drawing.Point(16, 56);
            this.chkCluster.Name = "chkCluster";
            this.chkCluster.Size = new System.Drawing.Size(192, 24);
            this.chkCluster.TabIndex = 1;				
            this.chkCluster.Text = "Cluster";
            this.toolTip1.SetToolTip(this.chkCluster, "defined clustered on selected index");
            // 
            // chkUnique
            // 
            this.chkUnique.BackColor = System.Drawing.SystemColors.Control;
            this.chkUnique.Location = new System.Drawing.Point(16, 24);
            this.chkUnique.Name = "chkUnique";
            this.chkUnique.Size = new System.Drawing.Size(192, 24);
            this.chkUnique.TabIndex = 0;
            this.chkUnique.Text = "Unique";
            this.toolTip1.SetToolTip(this.chkUnique, "defined unique on selected index");
            // 
            // dataGrid
            // 
            this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrid.DataMember = "";
            this.dataGrid.FlatMode = true;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(8, 16);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(352, 144);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.AllowSorting=false;
            	this.helpProvider1.SetHelpKeyword(this.dataGrid, "Index\'s Grid");
            	this.helpProvider1.SetHelpNavigator(this.dataGrid, System.Windows.Forms.HelpNavigator.Topic);
            	this.helpProvider1.SetShowHelp(this.dataGrid, true);
            	this.toolTip1.SetToolTip(this.dataGrid, "Displays the index(s) defined on this class");
            // 
            // IndexControl
            // 
            this.Controls.Add(this.gbIndexDetails);
            	this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            	this.helpProvider1.SetShowHelp(this, true);
            this.Name = "IndexControl";
            this.Size = new System.Drawing.Size(384, 360);
            this.gbIndexDetails.ResumeLayout(false);
            this.grbIndexSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

        }
       
        #endregion

        /// <summary>
        /// Removes the index of the current cell's column, saves, and rebuilds the grid; when no
        /// index column is selected, only the rebuild and the title reset happen.
        /// </summary>
        private void indexRemoveButton_Click(object sender, EventArgs e)
        {
            IndexFieldPropertyDescriptor currentPropertyDescriptor = this.GetSelectedFieldproperty();
            if (currentPropertyDescriptor != null)
            {
                IMdIndex mdIndex = currentPropertyDescriptor.getMdIndex();
                mdClass._removeIndex(mdIndex);
                this.DataChangedEvent(sender, e);
            }

            this.DataBindToGrid(mdClass);
            indexRemoveButton.Enabled = (dataGrid.TableStyles.Count > 1) ? true : false;
            grbIndexSettings.Text="Index Settings"; ;
        }

        private void indexAddButton_Click(object sender, EventArgs e)
        {
            // Passing false lets the first row's own GetProperties run, so the dialog receives the
            // current index names to check a new name against.
            PropertyDescriptorCollection indexNames = TypeDescriptor.GetProperties(bindingList[0], null, false);
            IndexDetails indexDialog = new IndexDetails(indexNames, mdClass);
            DialogResult dr = indexDialog.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                // The dialog has already added the index, so the project is saved first, then the
                // checkboxes are rebound to the new index and the grid is rebuilt.
                this.DataChangedEvent(sender, e);
                IMdIndex createdMdIndex = indexDialog.getCreatedIndex();
                if(createdMdIndex != null)
                {
                   this.DisposeControls();
                   this.CreateControls(createdMdIndex);
                    
                }
                this.DataBindToGrid(mdClass);
            }
        }
    }
}
