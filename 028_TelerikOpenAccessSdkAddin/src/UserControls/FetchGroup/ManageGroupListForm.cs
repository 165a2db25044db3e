/*
 * Lets the user choose the fetch groups of a fetch plan in a dialog, with the available group
 * names on the left and the chosen ones on the right. The constructor clears both lists and fills
 * them from the persistent classes that FetchPlanBrowser reports, moving the entries of the passed
 * list to the right side. Arrow buttons and double-clicks move one entry or all entries between
 * the lists. Moves to the right enable OK, and moves to the left disable it once the right side is
 * empty. After the dialog closes, GetGroupsList hands back the right-hand entries.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.CodeModelWrapper;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Debug;
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
	internal class ManageGroupListForm : System.Windows.Forms.Form
	{		
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnAllRight;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnAllLeft;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listSelectedFgp;
		private System.Windows.Forms.ListBox listAllFgp;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the caller's list itself, as passed to the constructor, not a copy.
		/// </summary>
		ArrayList selectedList = new ArrayList();
		TreeViewController treeView;

		public ManageGroupListForm(ArrayList _selectedList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = Sdk.Design.Images.ProductImages.Icon;
			treeView = new TreeViewController();
			selectedList = _selectedList;
			ActivateManageGroupListForm (selectedList);
		}
		/// <summary>
		/// The left list is sorted, so every entry added to it shows in alphabetical order. The
		/// right list keeps the order in which entries were added, and GetGroupsList returns them
		/// in that order.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnAllRight = new System.Windows.Forms.Button();
			this.btnRight = new System.Windows.Forms.Button();
			this.btnLeft = new System.Windows.Forms.Button();
			this.btnAllLeft = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.listSelectedFgp = new System.Windows.Forms.ListBox();
			this.listAllFgp = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(383, 279);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(287, 279);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 18;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnAllRight
			// 
			this.btnAllRight.Location = new System.Drawing.Point(197, 131);
			this.btnAllRight.Name = "btnAllRight";
			this.btnAllRight.Size = new System.Drawing.Size(75, 23);
			this.btnAllRight.TabIndex = 17;
			this.btnAllRight.Text = ">>";
			this.btnAllRight.Click += new System.EventHandler(this.btnAllRight_Click);
			// 
			// btnRight
			// 
			this.btnRight.Location = new System.Drawing.Point(197, 89);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new System.Drawing.Size(75, 23);
			this.btnRight.TabIndex = 16;
			this.btnRight.Text = ">";
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			// 
			// btnLeft
			// 
			this.btnLeft.Location = new System.Drawing.Point(197, 174);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(75, 23);
			this.btnLeft.TabIndex = 15;
			this.btnLeft.Text = "<";
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// btnAllLeft
			// 
			this.btnAllLeft.Location = new System.Drawing.Point(197, 217);
			this.btnAllLeft.Name = "btnAllLeft";
			this.btnAllLeft.Size = new System.Drawing.Size(75, 23);
			this.btnAllLeft.TabIndex = 14;
			this.btnAllLeft.Text = "<<";
			this.btnAllLeft.Click += new System.EventHandler(this.btnAllLeft_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(274, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(185, 13);
			this.label2.TabIndex = 13;
			this.label2.Text = "Fetch Group for Selective Fetch Plan:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = " All Fetch Groups:";
			// 
			// listSelectedFgp
			// 
			this.listSelectedFgp.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.listSelectedFgp.HorizontalScrollbar = true;
			this.listSelectedFgp.Location = new System.Drawing.Point(277, 56);
			this.listSelectedFgp.Name = "listSelectedFgp";
			this.listSelectedFgp.Size = new System.Drawing.Size(177, 212);
			this.listSelectedFgp.TabIndex = 11;
			this.listSelectedFgp.DoubleClick += new System.EventHandler(this.listSelectedFgp_DoubleClick);
			// 
			// listAllFgp
			// 
			this.listAllFgp.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.listAllFgp.HorizontalScrollbar = true;
			this.listAllFgp.Location = new System.Drawing.Point(12, 56);
			this.listAllFgp.Name = "listAllFgp";
			this.listAllFgp.Size = new System.Drawing.Size(177, 212);
			this.listAllFgp.Sorted = true;
			this.listAllFgp.TabIndex = 10;
			this.listAllFgp.DoubleClick += new System.EventHandler(this.listAllFgp_DoubleClick);
			// 
			// ManageGroupListForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(466, 311);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAllRight);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnAllLeft);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listSelectedFgp);
			this.Controls.Add(this.listAllFgp);
			this.MaximumSize = new System.Drawing.Size(500, 400);
			this.Name = "ManageGroupListForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit FetchPlan";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public void ActivateManageGroupListForm(ArrayList selectedList)
		{
			try
			{
				listAllFgp.Items.Clear();
				listSelectedFgp.Items.Clear();

				FillListBoxWithAllFetchGroups(selectedList);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		private void FillListBoxWithAllFetchGroups (ArrayList selectedList)
		{
			try
			{                
				// Records each group name already listed, so that a name declared by several
				// classes ends up as one entry that names all of those classes.
				ArrayList contenuNomFG = new ArrayList(); //to be sure that there is no redundance


				IEnumerator tree = FetchPlanBrowser.GetAllPersistentClasses().GetEnumerator();
				while (tree.MoveNext())
				{
					ClassMetaData metaData = (ClassMetaData) tree.Current;

					string className = metaData.Name;
					if (metaData != null)
					{
						ArrayList fetchGroups = FetchPlanBrowser.GetFetchGroups(metaData);

						foreach(FetchGroupMetaData fetchGroup in fetchGroups)
						{    
							string tmp = fetchGroup.Name;

							object remove = null;
							// Groups named "default" in lower case are skipped here; the "Default"
							// and "All" entries are added separately below.
							if (!tmp.Equals("default"))
							{
								if(contenuNomFG.Contains(tmp))
								{
									foreach (object item in listAllFgp.Items)
									{
										// Matches the existing entry by its text before the last
										// '('. For example, if "g (A)" is listed and class B also
										// declares g, the entry is rebuilt as "g (A,B)".
										if (item.ToString().Substring(0,item.ToString().LastIndexOf('(')).Trim().Equals(tmp))
										{
											tmp = tmp+" (" + item.ToString().Substring(item.ToString().LastIndexOf('(') + 1, item.ToString().LastIndexOf(')') -1 - item.ToString().LastIndexOf('(')).Trim() +"," +metaData.Name +")";
											remove = item;
										}
										
									}
									listAllFgp.Items.Remove (remove);
									listAllFgp.Items.Add(tmp);									
								}
								else
								{
									contenuNomFG.Add(tmp);
									tmp =tmp + " ("+className+")";
									listAllFgp.Items.Add(tmp);
								}
							}							
						}
					}
			}
				
			// "All" is always offered on the left before the selected entries are moved.
			listAllFgp.Items.Add("All");

			// Selected entries are matched against the built entries by equality. A selected value
			// therefore leaves the left list only if it has exactly the same "name (classes)"
			// text.
			if (!selectedList.Count.Equals(0))
			{				
				foreach(object item in selectedList)
				{
					listAllFgp.Items.Remove(item);
					listSelectedFgp.Items.Add(item);
				}
				//the listAllFgp shouldn't contain the default element if there is any. the all element, is contained.
				if(!listSelectedFgp.Items.Contains("Default"))
				{
					listAllFgp.Items.Add("Default");
				}
			}
			else					
				listAllFgp.Items.Add("Default");
			
			

			
			}
			catch(Exception e)
			{
				ExceptionHelper.HandleException(e);
			}
			
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{	
			this.Close();	
		}
		private void btnAllLeft_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach(object item in listSelectedFgp.Items)
				{
					listAllFgp.Items.Add(item);
				}
				listSelectedFgp.Items.Clear();
				// With the right list emptied, OK is disabled.
				btnOk.Enabled=false;
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void btnAllRight_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach(object item in listAllFgp.Items)
				{
					listSelectedFgp.Items.Add(item);
				}
				listAllFgp.Items.Clear();
				// Moves every left entry to the right, then clears the left list.
				btnOk.Enabled = true;

			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void btnLeft_Click(object sender, System.EventArgs e)
		{
			try
			{
				object item = listSelectedFgp.SelectedItem;
				if (item!= null)
				{
					listAllFgp.Items.Add(item);
					listSelectedFgp.Items.Remove(item);
				}
				// OK stays enabled only while at least one entry remains on the right.
				btnOk.Enabled = listSelectedFgp.Items.Count >0;
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void btnRight_Click(object sender, System.EventArgs e)
		{
			try
			{
				object item = listAllFgp.SelectedItem;

				if (item!= null)
				{
					listSelectedFgp.Items.Add(item);
					listAllFgp.Items.Remove(item);
				}
				btnOk.Enabled = true;
			}
			catch(Exception ex)
			{
                            ExceptionHelper.HandleException(ex); 
			}
		}
		/// <summary>
		/// Copies the right-hand entries into a new list, so later changes to the list box do not
		/// alter the result.
		/// </summary>
		public ArrayList GetGroupsList()
		{
			ArrayList fgList = new ArrayList();
			foreach (object item in listSelectedFgp.Items)
			{
				fgList.Add(item);
			}
			return fgList;
		}

		private void listAllFgp_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Double-clicking an entry does the same as the ">" button.
				object item = listAllFgp.SelectedItem;

				if (item!= null)
				{
					listSelectedFgp.Items.Add(item);
					listAllFgp.Items.Remove(item);
				}
				btnOk.Enabled = true;
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		private void listSelectedFgp_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Double-clicking an entry does the same as the "<" button.
				object item = listSelectedFgp.SelectedItem;
				if (item!= null)
				{
					listAllFgp.Items.Add(item);
					listSelectedFgp.Items.Remove(item);
				}
				btnOk.Enabled = listSelectedFgp.Items.Count >0;
			}
			catch(Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}
		
	}
}
