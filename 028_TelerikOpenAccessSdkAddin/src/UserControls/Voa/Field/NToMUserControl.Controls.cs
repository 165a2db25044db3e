using System;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class NToMUserControl
	{
		/// <summary>
		/// Binds the combo to the collection on the other side of the many-to-many, as the field's
		/// metadata lists and stores it.
		/// </summary>
		private void CreateControls()
		{
			bindCollectionFieldOfOtherSide = new MdComboBox(ComboBoxCollectionFieldOfOtherSide, new MdComboBox.GetMdValueCallback(mdField._getOtherSideOfManyToMany), new MdComboBox.SetMdValueCallback(mdField._setOtherSideOfManyToMany));
			bindCollectionFieldOfOtherSide.changedEventHandler += new EventHandler(ControlChangedEvent);
		}
	}
}
