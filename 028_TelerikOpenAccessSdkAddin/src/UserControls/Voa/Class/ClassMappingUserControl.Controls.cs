using System;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Class
{
	internal partial class ClassMappingUserControl
	{
		/// <summary>
		/// Binds each control to its value of mdclass, with the handler DisposeControls detaches.
		/// The single id field has no setter in the metadata: it is written into the class's
		/// Persistent attribute from SingleIdField.
		/// </summary>
		private void CreateControls()
		{
			classBehavior = new MdComboBox(comboBoxClassBehavior, new MdComboBox.GetMdValueCallback(mdclass._getReadOnly), new MdComboBox.SetMdValueCallback(mdclass._setReadOnly));
			classBehavior.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindTableName = new MdTextBox(textBoxTableName, new MdTextBox.GetMdValueCallback(mdclass._getJdbcTableName), new MdTextBox.SetMdValueCallback(mdclass._setJdbcTableName));
			bindTableName.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindIdentityType = new MdComboBox(comboBoxIdentityType, new MdComboBox.GetMdValueCallback(mdclass._getIdentityType), new MdComboBox.SetMdValueCallback(mdclass._setIdentityType));
			bindIdentityType.changedEventHandler += new EventHandler(comboBoxIdClass_ValueChanged);

			bindIdClass = new MdComboBox(comboBoxIdClass, new MdComboBox.GetMdValueCallback(mdclass._getObjectIdClass), new MdComboBox.SetMdValueCallback(mdclass._setObjectIdClass));
			bindIdClass.changedEventHandler += new EventHandler(comboBoxIdClass_ValueChanged);

			bindIdField = new MdComboBox(comboBoxIDField, new MdComboBox.GetMdValueCallback(mdclass._getSingleIdField), null);
			bindIdField.changedEventHandler += new EventHandler(comboBoxIdClass_ValueChanged);

			bindKeyGenerator = new MdComboBox(comboBoxKeyGenerator, new MdComboBox.GetMdValueCallback(mdclass._getJdbcKeyGenerator), new MdComboBox.SetMdValueCallback(mdclass._setJdbcKeyGenerator));
			bindKeyGenerator.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindCCVerifyBy = new MdComboBox(comboBoxCCVerifyBy, new MdComboBox.GetMdValueCallback(mdclass._getJdbcOptimisticLocking), new MdComboBox.SetMdValueCallback(setJdbcOptimisticLocking));
			bindCCVerifyBy.changedEventHandler += new EventHandler(CCVerifyChangedEvent);

			bindCCField = new MdComboBox(comboBoxCCField, new MdComboBox.GetMdValueCallback(mdclass._getJdbcOptimsticLockingField), new MdComboBox.SetMdValueCallback(setJdbcOptimsticLockingField));
			bindCCField.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindClassIdentity = new MdTextBox(textBoxClassId, new MdTextBox.GetMdValueCallback(mdclass.GetClassId), new MdTextBox.SetMdValueCallback(mdclass.SetClassId));
			bindClassIdentity.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindBaseClass = new MdTextBox(textBoxBaseClass, new MdTextBox.GetMdValueCallback(mdclass._getPcSuperclass), new MdTextBox.SetMdValueCallback(mdclass._setPcSuperclass));
			bindBaseClass.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindStrategy = new MdComboBox(comboBoxStrategy, new MdComboBox.GetMdValueCallback(mdclass._getJdbcInheritance), new MdComboBox.SetMdValueCallback(mdclass._setJdbcInheritance));
			bindStrategy.changedEventHandler += new EventHandler(comboBoxStrategy_ValueChanged);

			bindClassId = new MdComboBox(comboBoxDiscriminatorValue, new MdComboBox.GetMdValueCallback(mdclass._getJdbcClassId), new MdComboBox.SetMdValueCallback(mdclass._setJdbcClassId));
			bindClassId.changedEventHandler += new EventHandler(ControlChangedEvent);

			// The box says "create", the value "do not create"; the discriminator box says "has a
			// column", the value "no class id".
			bindCreateUpdateTable = new MdCheckBox(checkBoxCreateUpdateTable, new MdCheckBox.GetMdValueCallback(mdclass._getJdbcDoNotCreateTable), new MdCheckBox.SetMdValueCallback(mdclass._setJdbcDoNotCreateTable));
			bindCreateUpdateTable.Inverse = true;
			bindCreateUpdateTable.changedEventHandler += new EventHandler(ControlChangedEvent);

			bindClassIdColumn = new MdCheckBox(checkBoxDiscriminatorColumn, new MdCheckBox.GetBooleanCallback(mdclass.isJdbcClassIdNo), new MdCheckBox.SetBooleanCallback(mdclass.setJdbcClassIdNo));
			bindClassIdColumn.Inverse = true;
			bindClassIdColumn.changedEventHandler += new EventHandler(ControlChangedEvent);

			ChangeDialogStatus();
		}
	}
}
