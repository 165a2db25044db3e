/*
 * A dialog for adding, renaming and removing a class's fetch groups. Edits go to a working copy,
 * `fetchGroupList`, and to the shared group objects, which the grid renames in place through
 * `BindToGrid`. Each add or remove rebuilds the binding list from the working copy. Ok adds groups
 * whose names the class does not know, drops class groups no longer in the copy after rewriting
 * their field attributes, and saves the project. Cancel restores the recorded names and hands
 * working-copy groups that the class list lacks to `_removeFetchGroup`.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Design;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.AttributeGenerator.AttributeRW;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
	public class AddRemoveFetchGroupForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridFetchGroupColumn;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private VSMetadata metadata;
		private IMdClass mdClass;
		private GridBindingList bindingList;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Working copy of the class's fetch groups; both add and remove change only this list
		/// until Ok is pressed.
		/// </summary>
		private IList fetchGroupList;
		/// <summary>
		/// Maps each starting group object to its name at open time, so Cancel can undo renames
		/// made in the grid.
		/// </summary>
		private Hashtable originalNames = new Hashtable();
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		

		internal AddRemoveFetchGroupForm(VSMetadata _metadata, IMdClass _mdClass)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			metadata = _metadata;
			mdClass = _mdClass;
			fetchGroupList = new ArrayList();
			//copy of fetch groups
			IEnumerator fetchGroups = mdClass.getFetchGroupList().GetEnumerator();
			while(fetchGroups.MoveNext())
			{
				fetchGroupList.Add(fetchGroups.Current);
				// The same objects are shared with the class, so a later grid rename also changes
				// the class's group; only this recorded name is kept apart.
				originalNames[fetchGroups.Current] = ((IMdFetchGroup)fetchGroups.Current).getName();
			}

			this.DataBindToGrid(mdClass);
			// On construction this field is still null, because `InitializeComponent` does not
			// create it.
			if (this.dataGridTableStyle1 != null)
			{
				this.dataGridTableStyle1.GridColumnStyles.Clear();
				this.dataGridTableStyle1.Dispose();
			}
			this.dataGrid1.Refresh();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridFetchGroupColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// For a list source the style's mapping name must equal the list type name.
			this.dataGridTableStyle1.MappingName = "GridBindingList";
			this.dataGridFetchGroupColumn.Format = "";
			this.dataGridFetchGroupColumn.FormatInfo = null;
			this.dataGridFetchGroupColumn.HeaderText = "Name";
			// Binds to the `FetchGroups` property of each `BindToGrid` row.
			this.dataGridFetchGroupColumn.MappingName = "FetchGroups";
			this.dataGridFetchGroupColumn.Width = 150;
			
			this.dataGridTableStyle1.DataGrid = this.dataGrid1;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new DataGridColumnStyle[] {dataGridFetchGroupColumn});
			this.dataGrid1.TableStyles.AddRange(new DataGridTableStyle[] {this.dataGridTableStyle1});
			
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();

			// Remove starts disabled when the class has no fetch groups.
			this.btnRemove.Enabled = bindingList.Count > 0;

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
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left 
				| AnchorStyles.Right);
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 16);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(312, 152);
			this.dataGrid1.TabIndex = 4;
			
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.btnAdd.Location = new System.Drawing.Point(16, 184);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(56, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.btnRemove.Location = new System.Drawing.Point(79, 184);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(56, 23);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnOK.Location = new System.Drawing.Point(208, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(56, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnCancel.Location = new System.Drawing.Point(272, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(56, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AddRemoveFetchGroupForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 222);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximumSize = new System.Drawing.Size(500, 350);
			this.MinimumSize = new System.Drawing.Size(352, 248);
			this.Name = "AddRemoveFetchGroupForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Remove FetchGroup";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void DataBindToGrid(IMdClass _mdClass)
		{
			try
			{
				// A fresh binding list each time, with every row wrapping one group and sharing
				// the working copy for duplicate-name checks.
				bindingList = new GridBindingList();
				this.mdClass = _mdClass;
				IEnumerator allFetchGroups = fetchGroupList.GetEnumerator();
				while (allFetchGroups.MoveNext())
				{
					IMdFetchGroup mdFetchGroup = (IMdFetchGroup)allFetchGroups.Current;
					BindToGrid bindFetchGroup = new BindToGrid(mdFetchGroup, fetchGroupList);
					bindingList.Add(bindFetchGroup);
				}
				this.dataGrid1.DataSource = bindingList;
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				string newFetchGroup = GetNewFetchGroupName();
				IMdFetchGroup fetchGroup = mdClass._getNewMdFetchGroup(newFetchGroup);
				// The element flag is the opposite of the solution option to save fetch groups as
				// attributes.
				fetchGroup.setSaveElement(!this.metadata.Project.Solution.Options.saveFetchGroupUsingAttrib);
				// Only the working copy grows here; the class is changed in Ok.
				this.fetchGroupList.Add(fetchGroup);
				// Unbinding first makes the grid drop the old list before `DataBindToGrid` assigns
				// the new one.
				this.dataGrid1.SetDataBinding(null, "");
				this.DataBindToGrid(mdClass);	// rebind to grid
				this.dataGrid1.Refresh();
				this.btnRemove.Enabled = bindingList.Count > 0;
			}
			catch(Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				fetchGroupList.Remove(GetSelectedFetchGroup());
				this.dataGrid1.SetDataBinding(null, "");
				this.DataBindToGrid(mdClass);	// rebind to grid
				this.dataGrid1.Refresh();
				this.btnRemove.Enabled = bindingList.Count > 0;
				if(bindingList.Count > 0)
				{
					// Reselects the row at the current cell after the rebind.
					this.dataGrid1.Select(this.dataGrid1.CurrentCell.RowNumber);
				}
			}
			catch(Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}

		}

		private IMdFetchGroup GetSelectedFetchGroup()
		{
			// Reads the rows back through the form's currency manager for the grid's current
			// source.
			CurrencyManager listCurrencyManager = (CurrencyManager)this.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember];
			GridBindingList gridBindingList = (GridBindingList)listCurrencyManager.List;
			IMdFetchGroup mdFetchGroup = null;
			for(int i=0; i < gridBindingList.Count; i++)
			{
				ArrayList dataGridIndexArray = new ArrayList();
				if(dataGrid1.IsSelected(i))
				{
					dataGridIndexArray.Add(gridBindingList[i]);
					foreach(BindToGrid bindMdFetchGroup in dataGridIndexArray)
					{
						mdFetchGroup = (IMdFetchGroup)bindMdFetchGroup.getmdFetchGroup();
					}
				}
				// bug in datagrid - when the first column in the datagrid is of BooleanColumnStyle,
				// the isSelected returns false, so get the Selected Fetchgroup using CurrentCell
				if(mdFetchGroup == null)
				{
					// Reads the name shown in the current cell and looks it up by name in the
					// working copy.
					String _selectedFetchGroup = (String)dataGrid1[dataGrid1.CurrentCell];
					mdFetchGroup = GetFetchGroup(_selectedFetchGroup);
				}
			
			}
			// The result is the group of the last selected row found, or the one under the current
			// cell when none is selected.
			return mdFetchGroup;		
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{

			try
			{
				// Add the fetchGroups selected in this form to the Metadata
				this.AddFetchGroup();
			
				// remove the fetch groups here
				IList deleteFetchGroup = mdClass.getFetchGroupList();
				IList finalList = new ArrayList();
				IEnumerator allFetchGroups = deleteFetchGroup.GetEnumerator();
				while (allFetchGroups.MoveNext())
				{
					IMdFetchGroup mdFetchGroup = (IMdFetchGroup)allFetchGroups.Current;
					String fetchGroupName = mdFetchGroup.getName();
					// Class groups missing from the working copy are the ones the user removed.
					if(!fetchGroupList.Contains(mdFetchGroup))
					{
						finalList.Add((IMdFetchGroup)mdFetchGroup);
					}
				}

				IEnumerator enumRemove = finalList.GetEnumerator();
				while(enumRemove.MoveNext())
				{
					IMdFetchGroup mdFetchGroup = (IMdFetchGroup)enumRemove.Current;
					IEnumerator allFetchFields = mdFetchGroup.getFieldList().GetEnumerator();

					FetchGroupPropertyDescriptor FGpd = new FetchGroupPropertyDescriptor(mdFetchGroup, metadata);
					while(allFetchFields.MoveNext())
					{
						IMdFetchGroupField mdFetchField = (IMdFetchGroupField) allFetchFields.Current;
						VSMetadata vsMetadataField = this.metadata.getField(mdFetchField.getName());
						// Before a group is dropped, each of its fields has its fetch field
						// attribute rewritten with the flag set to false.
						FetchGroupFieldAttributeManager.WriteFetchFieldAttribute(vsMetadataField, false, FGpd.GetFetchFieldAttrProperties(mdFetchGroup, mdFetchField, mdFetchField.isKeySet()));
					}

					mdClass._removeFetchGroup(mdFetchGroup);
				}
				// The project is saved only if every earlier step succeeded; the form closes
				// either way.
				MdProjectHelper.SaveMdProject(metadata);
			}
			catch(Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}

			this.Close();
		}

		private void AddFetchGroup()
		{
			IEnumerator allFetchGroups = fetchGroupList.GetEnumerator();
			while (allFetchGroups.MoveNext())
			{
				IMdFetchGroup mdFetchGroup = (IMdFetchGroup)allFetchGroups.Current;
				String fetchGroupName = mdFetchGroup.getName();
				// A group counts as new when the class has no group with its name.
				if(mdClass.getFetchGroup(fetchGroupName) == null)
				{
					mdClass._addFetchGroup(!metadata.Project.Solution.Options.saveFetchGroupUsingAttrib, mdFetchGroup);
					//if we are saving the fetch group attributes as attributes, add all the fetch fields as attributes
					if (metadata.Project.Solution.Options.saveFetchGroupUsingAttrib)
					{
						FetchGroupPropertyDescriptor FGpd = new FetchGroupPropertyDescriptor(mdFetchGroup, metadata);
						FGpd.AddAndDeleteFetchFieldAttributes(mdFetchGroup, true);
					}
				}
			}
		}


		private void btnCancel_Click(object sender, System.EventArgs e)
		{			
			// restore the names of the class's fetch groups renamed in the grid
			foreach(DictionaryEntry entry in originalNames)
			{
				// Only names that changed are set back.
				if(((IMdFetchGroup)entry.Key).getName() != (String)entry.Value)
					((IMdFetchGroup)entry.Key).setName((String)entry.Value);
			}
			// remove the new fetch groups if any added to undo the canceled operation
			IList removeFetchGroup = mdClass.getFetchGroupList();
			IList finalList = new ArrayList();
			IEnumerator enumItems = fetchGroupList.GetEnumerator();
			while(enumItems.MoveNext())
			{
				IMdFetchGroup mdFetchGroup = (IMdFetchGroup)enumItems.Current;
				// Working-copy groups that the class list does not contain are collected, and each
				// is handed to `_removeFetchGroup`.
				if(!removeFetchGroup.Contains(mdFetchGroup))
				{
					finalList.Add((IMdFetchGroup)mdFetchGroup);
				}				
			}

			IEnumerator enumRemove = finalList.GetEnumerator();
			while(enumRemove.MoveNext())
			{
				IMdFetchGroup mdFetchGroup = (IMdFetchGroup)enumRemove.Current;
				mdClass._removeFetchGroup(mdFetchGroup);
			}

			this.Close();
		}

		private String GetNewFetchGroupName()
		{
			String fetchGroupName = null;
			// Numbering starts after the list size. With 2 groups the first try is "new3"; if
			// "new3" already exists, the next try is "new4", and so on.
			int index = fetchGroupList.Count;
			do
			{
				fetchGroupName = "new" + (index+1);
				index++;
			}while(GetFetchGroup(fetchGroupName) != null);
			
			return fetchGroupName;
		}

		public IMdFetchGroup GetFetchGroup(String name)
		{
			// Searches from the end, so the last group with a matching name wins; groups with a
			// null name are skipped.
			for(int i = fetchGroupList.Count - 1; i >= 0; i--)
			{
				IMdFetchGroup fetchGroup = (IMdFetchGroup)fetchGroupList[i];
				String groupName = fetchGroup.getName();
				if(groupName != null && groupName.Equals(name))
					return fetchGroup;
			}
			return null;
		}
	}

	/// <summary>
	/// This  is the support class to bind the MdFetchGroup object to the Datagrid 
	/// </summary>
	

	internal class BindToGrid
	{
		private IMdFetchGroup mdFetchGroup;
		private IList fetchGroupList;
		public BindToGrid(IMdFetchGroup _mdFetchGroup, IList _fetchGroupList)
		{
			this.mdFetchGroup = _mdFetchGroup;
			this.fetchGroupList = _fetchGroupList;
		}
		/// <summary>
		/// Lets the form recover the wrapped group from a grid row.
		/// </summary>
		public IMdFetchGroup getmdFetchGroup()
		{
			return mdFetchGroup;
		}
		public String FetchGroups
		{
			get
			{
				return mdFetchGroup.getName();
			}
			set
			{
				// The check covers the whole working copy, this group included, so entering its
				// current name again also throws.
				IEnumerator enumFetchGroups = fetchGroupList.GetEnumerator();
				while(enumFetchGroups.MoveNext())
				{
					IMdFetchGroup fetchGroup = (IMdFetchGroup) enumFetchGroups.Current;
					if(((String)value).Equals(fetchGroup.getName()))
					{
						throw new Exception("Duplicate Name");
					}
				}
				// The shared group object is renamed directly, which is why Cancel relies on
				// `originalNames`.
				this.mdFetchGroup.setName((String)value);
			}
		}

	}


}
