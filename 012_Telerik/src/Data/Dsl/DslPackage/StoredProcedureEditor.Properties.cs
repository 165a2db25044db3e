/*
 * Exposes the editor's controls as typed values. Text properties pass straight through to their
 * controls, and list properties store the given sequence in a field and also load it into a combo
 * or list box. Enum properties convert between enum values and the name strings that
 * InitializeEnumerations loads. Callers fill the form through these and read the user's choices
 * back when the button events fire.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using System.Linq;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class StoredProcedureEditor
    {
        #region Properties

        public string StoredProcedureName
        {
            get { return this.textBoxName.Text; }
            set { this.textBoxName.Text = value; }
        }
        public IEnumerable<string> SchemaNames
        {
            get { return this.schemaNames; }
            set 
            {
                this.schemaNames = value;

                // Appends without clearing, so a second assignment lists its names after the
                // earlier ones.
                this.comboBoxSchema.Items.AddRange(value.ToArray());
            }
        }
        public IEnumerable<MetaPersistentType> ReturnTypes
        {
            get { return this.returnTypes; }
            set 
            {
                this.returnTypes = value;

                // The items are the type objects themselves; they show their Name through the
                // DisplayMember set in InitializeParameterSettings, and SelectedReturnType casts
                // them back.
                this.comboBoxReturnType.Items.AddRange(value.ToArray());
            }
        }
        public string SelectedSchema
        {
            // Requires a selection: with none, SelectedItem is null and ToString throws.
            get { return this.comboBoxSchema.SelectedItem.ToString(); }
            set { this.comboBoxSchema.SelectedItem = value; }
        }
        public MetaPersistentType SelectedReturnType
        {
            get 
            {
                return this.comboBoxReturnType.SelectedItem as MetaPersistentType;
            }
            set 
            { 
                this.comboBoxReturnType.SelectedItem = value; 
            }
        }
        public Backend SelectedBackend
        {
            // The setter stores value.ToString(), which matches a name loaded by Enum.GetNames, so
            // a set followed by a get returns the same value.
            get { return (Backend)Enum.Parse(typeof(Backend),this.comboBoxBackend.SelectedItem.ToString()); }
            set 
            {
                this.comboBoxBackend.SelectedItem = value.ToString();
            }
        }
        public string SQL
        {
            get { return this.richTextBoxSQL.Text; }
            set { this.richTextBoxSQL.Text = value; }
        }
        public IList<MetaStoredProcedureParameter> Parameters
        {
            get { return this.parameters; }
            set 
            {
                this.parameters = value;

                // Clearing first keeps the list box in the same order as the parameters field,
                // which SwapParameters relies on when it moves both by index.
                this.listBoxParameters.Items.Clear();
                this.listBoxParameters.Items.AddRange(value.ToArray());
                this.listBoxParameters.DisplayMember = "Name";

            }
        }
        public string ParameterName
        {
            get { return this.textBoxParamName.Text; }
            set { this.textBoxParamName.Text = value; }
        }
        public int ParameterScale
        {
            get { return (int)this.numericUpDownScale.Value; }
            // The designer sets no Minimum or Maximum, so the defaults of 0 to 100 apply and
            // values outside that range throw ArgumentOutOfRangeException.
            set { this.numericUpDownScale.Value = value; }
        }
        public int MaxLength
        {
            get { return (int)this.numericUpDownMaxLength.Value; }
            set { this.numericUpDownMaxLength.Value = value; }
        }
        public bool IsNullable
        {
            get { return this.checkBoxNullable.Checked; }
            set { this.checkBoxNullable.Checked = value; }
        }
        public MetaStoredProcedureParameter SelectedParameter
        {
            get 
            {
                return this.listBoxParameters.SelectedItem as MetaStoredProcedureParameter; 
            }
            set 
            {
                this.listBoxParameters.SelectedItem = value; 
            }
        }
        public ParameterMode SelectedDirection
        {
            get 
            {
                // InitializeParameterSettings selects index 0, so a selection exists from
                // construction on.
                ParameterMode temp =
                (ParameterMode)Enum.Parse(typeof(ParameterMode), this.comboBoxDirection.SelectedItem.ToString());

                return temp;
            }
            set 
            {
                this.comboBoxDirection.SelectedItem = value.ToString();
            }
        }
        public OpenAccessType SelectedDataType
        {
            get 
            {
                OpenAccessType temp =
                    (OpenAccessType)Enum.Parse(typeof(OpenAccessType), this.comboBoxDataType.SelectedItem.ToString());

                return temp;
            }
            set 
            {
                this.comboBoxDataType.SelectedItem = value.ToString();
            }
        }

        #endregion
    }
}
