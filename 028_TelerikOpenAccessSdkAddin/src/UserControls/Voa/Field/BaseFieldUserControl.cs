/*
 * Edits a mapped field's default-fetch-group setting and holds two checkboxes for stamping the
 * current date on create and on update, inside a designer-built group box. ActivateUserControl
 * stores the metadata and field, then tears down and rebuilds the bound controls while
 * suppressCheckChangedEvent is set, so checkbox changes made by code write nothing. User toggles
 * of the fetch-group box go through metadata.UpdateAttribute. Changes from the bound controls go
 * to ControlChangedEvent, which saves the project. GetHelpProvider picks a help page from the
 * field's mapping category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.Design.Core;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.DO.Schema;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class BaseFieldUserControl : System.Windows.Forms.UserControl
	{
        #region Designer
		private System.Windows.Forms.GroupBox GroupBoxField;
        private System.Windows.Forms.CheckBox CheckBoxDefaultFetchGroup;
        private System.Windows.Forms.CheckBox CheckBoxCurrentDateUpdate;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox bindCurrentDateUpdate;
        private System.Windows.Forms.CheckBox CheckBoxCurrentDateCreate;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox bindCurrentDateCreate;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.HelpProvider helpProvider1;
        #endregion

        private VSMetadata metadata;
        private IMdField mdField;
        /// <summary>
        /// Set while code, not the user, changes checkbox state;
        /// CheckBoxDefaultFetchGroup_CheckedChanged does nothing while it is true.
        /// </summary>
        private bool suppressCheckChangedEvent;

		public BaseFieldUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
            this.GroupBoxField = new System.Windows.Forms.GroupBox();
            this.CheckBoxCurrentDateCreate = new System.Windows.Forms.CheckBox();
            this.CheckBoxCurrentDateUpdate = new System.Windows.Forms.CheckBox();
            this.CheckBoxDefaultFetchGroup = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.GroupBoxField.SuspendLayout();
            this.SuspendLayout();
            
            this.GroupBoxField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupBoxField.Controls.Add(this.CheckBoxCurrentDateCreate);
            this.GroupBoxField.Controls.Add(this.CheckBoxCurrentDateUpdate);
            this.GroupBoxField.Controls.Add(this.CheckBoxDefaultFetchGroup);
            this.GroupBoxField.Location = new System.Drawing.Point(0, 0);
            this.GroupBoxField.Name = "GroupBoxField";
            this.GroupBoxField.Size = new System.Drawing.Size(352, 96);
            this.GroupBoxField.TabIndex = 0;
            this.GroupBoxField.TabStop = false;
            this.GroupBoxField.Text = "Field";
            // 
            // CheckBoxCurrentDateCreate
            // 
            this.helpProvider1.SetHelpKeyword(this.CheckBoxCurrentDateCreate, "SetFieldCreate");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxCurrentDateCreate, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxCurrentDateCreate.Location = new System.Drawing.Point(16, 40);
            this.CheckBoxCurrentDateCreate.Name = "CheckBoxCurrentDateCreate";
            this.helpProvider1.SetShowHelp(this.CheckBoxCurrentDateCreate, true);
            this.CheckBoxCurrentDateCreate.Size = new System.Drawing.Size(328, 24);
            this.CheckBoxCurrentDateCreate.TabIndex = 2;
            this.CheckBoxCurrentDateCreate.Text = "Set field to current date during create";
            // 
            // CheckBoxCurrentDateUpdate
            // 
            this.helpProvider1.SetHelpKeyword(this.CheckBoxCurrentDateUpdate, "SetFieldUpdate");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxCurrentDateUpdate, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxCurrentDateUpdate.Location = new System.Drawing.Point(16, 64);
            this.CheckBoxCurrentDateUpdate.Name = "CheckBoxCurrentDateUpdate";
            this.helpProvider1.SetShowHelp(this.CheckBoxCurrentDateUpdate, true);
            this.CheckBoxCurrentDateUpdate.Size = new System.Drawing.Size(328, 24);
            this.CheckBoxCurrentDateUpdate.TabIndex = 1;
            this.CheckBoxCurrentDateUpdate.Text = "Set field to current date during update";
            // 
            // CheckBoxDefaultFetchGroup
            // 
            this.helpProvider1.SetHelpKeyword(this.CheckBoxDefaultFetchGroup, "DefaultFetchGroup");
            this.helpProvider1.SetHelpNavigator(this.CheckBoxDefaultFetchGroup, System.Windows.Forms.HelpNavigator.Topic);
            this.CheckBoxDefaultFetchGroup.Location = new System.Drawing.Point(16, 16);
            this.CheckBoxDefaultFetchGroup.Name = "CheckBoxDefaultFetchGroup";
            this.helpProvider1.SetShowHelp(this.CheckBoxDefaultFetchGroup, true);
            this.CheckBoxDefaultFetchGroup.Size = new System.Drawing.Size(328, 24);
            this.CheckBoxDefaultFetchGroup.TabIndex = 0;
            this.CheckBoxDefaultFetchGroup.Text = "Default fetch group";
            
            this.Controls.Add(this.GroupBoxField);
            this.Name = "BaseFieldUserControl";
            this.Size = new System.Drawing.Size(352, 96);
            this.GroupBoxField.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        public void ActivateUserControl(VSMetadata metadata, IMdField _mdField)
        {
            this.metadata = metadata;
            this.mdField = _mdField;
            // Raised before the rebuild so checkbox values set during it are not treated as user
            // edits and written back to the metadata.
            suppressCheckChangedEvent = true;
            DisposeControls();
            CreateControls();
            suppressCheckChangedEvent = false;

        }

        /// <summary>
        /// Detaches the fetch-group handler and releases both binding checkboxes, nulling them. A
        /// second call finds both fields null and only repeats the handler removal.
        /// </summary>
        private void DisposeControls()
        {
            // Removing a handler that was never added has no effect, so this also works on the
            // first activation.
            CheckBoxDefaultFetchGroup.CheckedChanged -= new EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
            if (bindCurrentDateUpdate != null)
            {
                bindCurrentDateUpdate.Dispose();
                bindCurrentDateUpdate.changedEventHandler -= new EventHandler(ControlChangedEvent);
                bindCurrentDateUpdate = null;
            }
            if (bindCurrentDateCreate != null)
            {
                bindCurrentDateCreate.Dispose();
                bindCurrentDateCreate.changedEventHandler -= new EventHandler(ControlChangedEvent);
                bindCurrentDateCreate = null;
            }


        }

        private void CheckBoxDefaultFetchGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!suppressCheckChangedEvent)
            {
                try
                {
                    // Attribute changes are only attempted when the declaring type is persistent;
                    // otherwise the checkbox keeps its new state and nothing is written.
                    if (metadata.CheckParentTypeIsPersistent())
                    {
                        bool newBool = CheckBoxDefaultFetchGroup.Checked;
                        // Fields count as in the default fetch group unless stated otherwise, so
                        // an explicit value is written only for the non-default case: unchecking
                        // gives newBool false, useAttr true and value "false", while checking
                        // gives useAttr false and value null.
                        bool defaultBool = true;
                        bool useAttr = !(newBool == defaultBool);
                        AddinDefs.AttributeCategory attributeCategory = AddinDefs.AttributeCategory.DEFAULT_FETCH_GROUP;
                        string value = useAttr == false ? null : newBool ? "true" : "false";
                        bool changed = metadata.UpdateAttribute(attributeCategory, value);
                        // When the update is refused, the checkbox is flipped back under
                        // suppression so its state matches the metadata and this handler is not
                        // re-entered.
                        if (changed == false)
                        {
                            suppressCheckChangedEvent = true;
                            CheckBoxDefaultFetchGroup.Checked = !newBool;
                            suppressCheckChangedEvent = false;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Failures go to the shared exception handler instead of escaping from the UI
                    // event.
                    ExceptionHelper.HandleException(exc);
                }


            }
            return;

        }

        /// <summary>
        /// Embedded fields always count as in the group. Otherwise only a stored value of "false",
        /// in any letter case, excludes the field, so null, empty or any other text returns true.
        /// </summary>
        private bool IsInDefaultFetchGroup()
        {

            if (metadata.IsEmbeddedField)
            {
                return true;
            }
            string dfg = metadata.GetDefaultFetchGroupValue();
            if (EqualsIgnoreCase(dfg, "false"))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Attached to the binding checkboxes' changedEventHandler; each change saves the whole
        /// project through MdProjectHelper, with errors routed to ExceptionHelper.
        /// </summary>
        public void ControlChangedEvent(object sender, EventArgs e)
        {
            try
            {
                MdProjectHelper.SaveMdProject(metadata);
            }
            catch (Exception exc)
            {
                ExceptionHelper.HandleException(exc);
            }
        }

        private static bool EqualsIgnoreCase(string a, string b)
        {

            // Ordinal and case-insensitive: two nulls compare equal, while a null and any string
            // do not.
            return StringComparer.OrdinalIgnoreCase.Equals(a, b);

        }

        /// <summary>
        /// True when the field's declared type name matches the full name of DateTime or of
        /// nullable DateTime, ignoring case; any other name returns false.
        /// </summary>
        private bool FieldIsDateTime()
        {
            string fieldType = mdField.getField().getType().getName();
            if (EqualsIgnoreCase(fieldType, typeof(DateTime).FullName))
            {
                return true;
            }
            if (EqualsIgnoreCase(fieldType, typeof(DateTime?).FullName))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Sets the help page from the field's category before returning the provider. ValueType
        /// and BasicTypeArray each get a fixed page, while any other category keeps whatever
        /// HelpNamespace was set before.
        /// </summary>
        public HelpProvider GetHelpProvider()
        {
            int category = this.mdField.getCategory();
            switch (category)
            {
                case (int)MapCategories.ValueType:
                    helpProvider1.HelpNamespace = "http://help.example/orm/mapping-properties-base-type-field.html";
                    break;
                case (int)MapCategories.BasicTypeArray:
                    helpProvider1.HelpNamespace = "http://help.example/orm/mapping-properties-basic-datatype-arrays.html";
                    break;
            }


            return this.helpProvider1;
        }


    }
}
