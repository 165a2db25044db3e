/*
 * A WinForms control that edits the generated field for one mapped database column and previews
 * its generated code. Every setter and event handler changes the shared field and then calls
 * SetFieldCode, which rebuilds the preview from scratch. Some changes also reach the
 * ReverseMainCtrl tree: its selected node's icon, navigation to a new reference field, or a
 * refresh after a column's mapping is toggled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using Telerik.OpenAccess.Sdk.Addin;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.UserControls;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
	internal partial class ColumnSimpleCtrl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Starts null. Every setter, the combo box and button handlers, and the code preview use
        /// it without a null check; only the map-column handler tests it.
        /// </summary>
        private GenField field = null;

		#region Constructors and generated code.
		public ColumnSimpleCtrl()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Each wrapper is null-checked because it may never have been created; the map-column
		/// handler is also detached.
		/// </summary>
		private void DisposeControls()
		{
			if (textBoxFieldNameWrapper != null) textBoxFieldNameWrapper.Dispose();
            if (checkVersionWrapper != null) checkVersionWrapper.Dispose();
            if (checkPrimaryKeyWrapper != null) checkPrimaryKeyWrapper.Dispose();
            if (checkAutoIncWrapper != null) checkAutoIncWrapper.Dispose();
            if (mdCheckBoxGenerateField != null) mdCheckBoxGenerateField.Dispose();
            checkBoxMapColumn.CheckedChanged -= checkBoxMapColumn_CheckedChanged;
		}
		#endregion

        #region help
        /// <summary>
        /// Sets the help file that F1 help opens for the controls given help keywords.
        /// </summary>
        public string HelpNamespace
        {
            set
            {
                helpProvider1.HelpNamespace = value;
            }
        }
        #endregion

        #region Update Field Functionality.

        private bool ShouldGenerate()
        {
            // Allowed only for a non-primary-key field that is hidden or versioned; a primary-key
            // field always disables the checkbox.
            checkBoxGenerateField.Enabled = !field.isPk() && (field.isHidden() || field.isVersion());
            return field.isGenerate();
        }

	    private void SetGenerateField(bool value)
	    {
            field.SetGenerateField(value);
            int index = Icons.GetImage(field);
            // Both indexes get the same icon so the node's image does not change when it is
            // selected; this assumes the tree's selected node is this field's node.
            ReverseMainCtrl.Get().TreeView.SelectedNode.ImageIndex = ReverseMainCtrl.Get().TreeView.SelectedNode.SelectedImageIndex = index;
	    }

		private void SetFieldCode()
		{
			// Text is appended through SelectedText, which inserts at the caret in the current
			// SelectionColor, so the colour is set before each append.
			richTextBoxFieldCode.Clear();
			try
			{
                if (field.hasErrors())
                {
                    // Error lines are written as comments in the model's language: an apostrophe
                    // for "vb", "//" otherwise.
                    String prefix = field.getGenClass().Model.getLanguage() == "vb" ? "'" : "//";

                    foreach (String es in field.GetErrorStrings())
                    {
                        richTextBoxFieldCode.SelectionColor = Color.Red;
                        richTextBoxFieldCode.SelectedText += prefix + es + "\n";
                    }
                }

				richTextBoxFieldCode.SelectionColor = Color.Black;

                richTextBoxFieldCode.SelectedText += Helper.GetFieldCode(field, ReverseMainCtrl.PrintMeta);
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				int index = message.IndexOf("for:");

			    string preXML = "No '.vm' files found in";
			    int preindex = message.IndexOf(preXML);

			    // For "No '.vm' files found in X for: y", the substring runs from the end of the
			    // 23-character prefix up to "for:", giving " X ".
			    if (preindex == 0)
			    {
			        string file = message.Substring(preindex + preXML.Length, index - preXML.Length);

			        int fileIndex = message.IndexOf(preXML);
			        if (fileIndex == 0)
			        {
			            // The original exception is wrapped with the template-not-found code so
			            // that its message and suggested fix are shown.
			            AddinException e = new AddinException(ex);
			            e.Add(AddinException.ErrorCode.ErrorTemplateFileNotFound, file);

			            message = e.Message + "\n" + e.SuggestedFix;
			        }
			    }


				richTextBoxFieldCode.SelectionColor = Color.Red;
				// Assignment replaces the current selection instead of appending to it.
				richTextBoxFieldCode.SelectedText = message;
			}				
		}

		#endregion

		#region SetGUI tools and methods.
		private void Select(GenType toBeSelected)
		{
			// A null type selects the first entry.
			if(toBeSelected == null)
			{
				comboBoxType.SelectedItem = comboBoxType.Items[0];
                return;
			}

			int i = 0;
			foreach(object tmp in comboBoxType.Items)
			{
                if (tmp.ToString().Equals(toBeSelected.ToString()))
				{
					comboBoxType.SelectedItem = comboBoxType.Items[i];
					return;
				}

				i++;
			}
			// If we are so far, the current type is missing so we just insert.
            comboBoxType.Items.Insert(1, toBeSelected);
			comboBoxType.SelectedItem = comboBoxType.Items[1];

		}
		#endregion

		#region SetGUI Events
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object selected = comboBoxType.SelectedItem;
			// Entries that are not GenType leave the field unchanged.
			if(selected is GenType)
			{
				field.setGenType((GenType)selected);
                SetFieldCode();
			}
		}

		private void buttonCreateRef_Click(object sender, System.EventArgs e)
		{
            // The new reference field belongs to the same class, and the main control moves to it.
            GenField genfield = Helper.CreateRefField(field.getGenClass());
            ReverseMainCtrl.Get().Select(genfield);
		}
		#endregion

		#region SetGUI
		public void SetFieldName(string value)
		{
            field.setName(value);
            textBoxFieldNameWrapper.Update();
            SetFieldCode();
		}

		public void SetPk(bool value)
		{
			bool tmp = field.isPk();
			// The XOR makes this act only when the checkbox and the field disagree, so repeated
			// calls change nothing.
			if(checkBoxPrimaryKey.Checked ^ tmp)
			{
                field.setPk(checkBoxPrimaryKey.Checked);
				if(checkBoxPrimaryKey.Checked)
					autoInc.Enabled = true;
				else
				{
					// Clearing the primary key also clears and disables auto-increment, and
					// SetAutoInc writes that to the field.
					autoInc.Enabled = false;
					autoInc.Checked = false;
					SetAutoInc(false);
				}
				SetFieldCode();
			}

		}
		
		public void SetAutoInc(bool value)
		{
			bool tmp = field.isAutoInc();
			if(autoInc.Checked ^ tmp)
			{
                field.setAutoInc(autoInc.Checked);
                SetFieldCode();
			}


		}
        
        public void SetVersion(bool value)
		{
            field.setVersion(value);
            SetFieldCode();
		}
		#endregion

        private void checkBoxMapColumn_CheckedChanged(object sender, EventArgs e)
        {
            // If the field exists, its column is ignored; if not, the selected tree node's column
            // is mapped again through its parent class.
            bool ignore = field != null;

            if (ignore)
            {
                field.getGenClass().ignoreColumn(ignore, field.Column);
            }
            else
            {
                TreeColumn tc = (TreeColumn)ReverseMainCtrl.Get().TreeView.SelectedNode.Tag;
                GenClass genClass = ((TreeLevel2)tc.getParent()).getGenClass();
                
                genClass.ignoreColumn(ignore, tc.getJdbcColumn());
            }

            ReverseMainCtrl.Get().RefreshControlsForNode(null);
        }
	}
}
