using System;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal partial class VariableUserControl
    {
        /// <summary>
        /// Shows the field the metadata describes: the transient box, and for a persistent field
        /// its item type, blob state, behaviour and mapping editor; for a field the metadata holds
        /// nothing for, or whose item type is neither persistent nor basic, the transient box alone
        /// and the reason to tick it; an item type left empty is flagged. Loading writes nothing back.
        /// </summary>
        public void ActivateUserControl(VSMetadata metadata)
        {
            this.metadata = metadata;
            this.suppressCheckChangedEvent = true;
            SetUserControls();
            if (fieldBehavior != null)
                fieldBehavior.Dispose();
            fieldBehavior = null;
            if (!CheckBoxTransient.Checked && metadata.MdField != null)
            {
                fieldBehavior = new MdComboBox(comboBoxFieldBehavior,
                    new MdComboBox.GetMdValueCallback(metadata.MdField.GetBehavior),
                    new MdComboBox.SetMdValueCallback(metadata.MdField.SetBehavior));
                fieldBehavior.changedEventHandler += new EventHandler(ControlChangedEvent);
            }
            if (!CheckBoxTransient.Checked)
                mainFieldUserControl.ActivateUserControl(metadata, metadata.MdField, LabelItemTypeName.Text);
            errorProvider2.SetError(CheckBoxTransient, "");
            LabelErrorText.Visible = false;
            errorProvider1.SetError(ButtonItemTypeForm, !CheckBoxTransient.Checked && showItemTypeError ? "Select an ItemType" : "");
            if (metadata.MdField == null || !CheckBoxTransient.Checked && showTransientChkBox)
                ShowTransientOnly(false);
            this.suppressCheckChangedEvent = false;
        }
    }
}
