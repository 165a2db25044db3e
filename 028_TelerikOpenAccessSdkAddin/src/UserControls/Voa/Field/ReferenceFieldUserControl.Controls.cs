using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class ReferenceFieldUserControl
	{
		/// <summary>
		/// Shows and hooks the fetch group and cascading delete boxes (as the interface reference
		/// panel does), and binds the prefetch join and the constraint buttons (their Tags are the
		/// values) to the field's reference.
		/// </summary>
		private void CreateControls()
		{
			CheckBoxDefaultFetchGroup.Checked = metadata.ReferenceType_IsInDefaultFetchGroup();
			CheckBoxCascadingDelete.Checked = metadata.ReferenceType_IsCascadeDelete();
			CheckBoxDefaultFetchGroup.CheckedChanged += new EventHandler(CheckBoxDefaultFetchGroup_CheckedChanged);
			CheckBoxCascadingDelete.CheckedChanged += new EventHandler(this.CascadeDeleteChangedEvent);
			bindOuterJoin = new MdRadioButton(new RadioButton[] { RadioButtonNoJoin, RadioButtonInnerJoin, RadioButtonOuterJoin }, null, new MdRadioButton.GetMdValueCallback(mdField._getJdbcUseJoin), new MdRadioButton.SetMdValueCallback(mdField._setJdbcUseJoin));
			bindOuterJoin.changedEventHandler += new EventHandler(ControlChangedEvent);
			bindConstraint = new MdRadioButton(new RadioButton[] { RadioButtonNoConstraint, RadioButtonDefaultName, RadioButtonConstraintName }, TextBoxCustomName, new MdRadioButton.GetMdValueCallback(mdField._getJdbcConstraint), new MdRadioButton.SetMdValueCallback(mdField._setJdbcConstraint));
			bindConstraint.changedEventHandler += new EventHandler(ControlChangedEvent);
		}
	}
}
