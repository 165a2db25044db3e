using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class ForeignKeyReferenceUserControl
	{
		/// <summary>
		/// Binds the constraint and the join buttons (their Tags are the values) to the reference
		/// from the join table to the owner, or to the field's own reference without a join table.
		/// </summary>
		private void CreateControls()
		{
			MdRadioButton.GetMdValueCallback getConstraint, getUseJoin;
			MdRadioButton.SetMdValueCallback setConstraint, setUseJoin;
			if (mdLinkTable != null)
			{
				getConstraint = new MdRadioButton.GetMdValueCallback(mdLinkTable._getJdbcConstraint);
				setConstraint = new MdRadioButton.SetMdValueCallback(mdLinkTable._setJdbcConstraint);
				getUseJoin = new MdRadioButton.GetMdValueCallback(mdLinkTable._getJdbcUseJoin);
				setUseJoin = new MdRadioButton.SetMdValueCallback(mdLinkTable._setJdbcUseJoin);
			}
			else
			{
				getConstraint = new MdRadioButton.GetMdValueCallback(mdField._getJdbcConstraint);
				setConstraint = new MdRadioButton.SetMdValueCallback(mdField._setJdbcConstraint);
				getUseJoin = new MdRadioButton.GetMdValueCallback(mdField._getJdbcUseJoin);
				setUseJoin = new MdRadioButton.SetMdValueCallback(mdField._setJdbcUseJoin);
			}
			constraintMdRadioButton = new MdRadioButton(new RadioButton[] { noConstraintRadioButton, defaultNameRadioButton, customNameRadioButton }, customNameTextBox, getConstraint, setConstraint);
			constraintMdRadioButton.changedEventHandler += new EventHandler(ControlChangedEvent);
			useJoinMdRadioButton = new MdRadioButton(new RadioButton[] { noJoinRadioButton, innerJoinRadioButton, outerJoinRadioButton }, null, getUseJoin, setUseJoin);
			useJoinMdRadioButton.changedEventHandler += new EventHandler(ControlChangedEvent);
		}
	}
}
