using System;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class BaseFieldUserControl
	{
		/// <summary>
		/// Shows and hooks the fetch group box and binds the current date boxes to the field's auto-set
		/// value (created, modified or both).
		/// </summary>
		private void CreateControls()
		{
			CheckBoxDefaultFetchGroup.Checked = IsInDefaultFetchGroup();
			CheckBoxDefaultFetchGroup.CheckedChanged += new EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
			bindCurrentDateCreate = new MdCheckBox(CheckBoxCurrentDateCreate, new MdCheckBox.GetBooleanCallback(mdField.isAutoSetCreated), new MdCheckBox.SetBooleanCallback(mdField.setAutoSetCreated));
			bindCurrentDateCreate.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindCurrentDateUpdate = new MdCheckBox(CheckBoxCurrentDateUpdate, new MdCheckBox.GetBooleanCallback(mdField.isAutoSetModified), new MdCheckBox.SetBooleanCallback(mdField.setAutoSetModified));
			bindCurrentDateUpdate.changedEventHandler += new EventHandler(ControlChangedEvent);
		}
	}
}
