using System;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal partial class MapUserControl
	{
		/// <summary>
		/// Binds the cascading delete boxes to the field's dependent values (value and key); the
		/// old bindings are detached first, so a new field does not save through them.
		/// </summary>
		private void CreateControls()
		{
			if (deleteRefValueMdCheckBox != null)
			{
				deleteRefValueMdCheckBox.Dispose();
				deleteRefValueMdCheckBox.changedEventHandler -= new EventHandler(ControlChangedEvent);
			}
			if (deleteRefKeyMdCheckBox != null)
			{
				deleteRefKeyMdCheckBox.Dispose();
				deleteRefKeyMdCheckBox.changedEventHandler -= new EventHandler(ControlChangedEvent);
			}
			deleteRefValueMdCheckBox = new MdCheckBox(deleteRefValueCheckBox, new MdCheckBox.GetMdValueCallback(mdField._getDependent), new MdCheckBox.SetMdValueCallback(mdField._setDependent));
			deleteRefValueMdCheckBox.changedEventHandler += new EventHandler(ControlChangedEvent);
			deleteRefKeyMdCheckBox = new MdCheckBox(deleteRefKeyCheckBox, new MdCheckBox.GetMdValueCallback(mdField._getKeysDependent), new MdCheckBox.SetMdValueCallback(mdField._setKeysDependent));
			deleteRefKeyMdCheckBox.changedEventHandler += new EventHandler(ControlChangedEvent);
			defaultFetchGroupCheckBox.Checked = metadata.ReferenceType_IsInDefaultFetchGroup();
		}
	}
}
