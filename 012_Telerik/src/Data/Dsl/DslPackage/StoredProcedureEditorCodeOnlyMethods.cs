/*
 * Keeps the parameters list and the parameter list box in step: each add, remove and move changes
 * both the same way, so an index means the same parameter in each. Moves act on the list box
 * selection and reselect the moved item. Initialization loads enum names into the combos, then
 * creates the list and seeds three IN parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class StoredProcedureEditor
    {
        #region Public Methods

        /// <summary>
        /// Adds a parameter to the stored procedure.
        /// </summary>
        public void AddParameter(MetaStoredProcedureParameter parameter)
        {
            // Both collections append at the end, so the new parameter gets the same index in
            // each.
            this.parameters.Add(parameter);
            this.listBoxParameters.Items.Add(parameter);
        }

        /// <summary>
        /// Removes the specified parameter from the stored procedure.
        /// </summary>
        public void RemoveParameter(MetaStoredProcedureParameter parameter)
        {
            // Each collection drops its first entry equal to the parameter.
            this.parameters.Remove(parameter);
            this.listBoxParameters.Items.Remove(parameter);
        }

        /// <summary>
        ///  Moves the selected parameter position in the stored procedure.
        /// </summary>
        public void MoveSelectedParameterUp()
        {
            // SelectedIndex is -1 with no selection, so the check rejects both that case and the
            // top item.
            int index = this.listBoxParameters.SelectedIndex;
            if (index > 0)
            {
                this.SwapParameters(index, index - 1);
            }
        }
        public void MoveSelectedParameterDown()
        {
            int index = this.listBoxParameters.SelectedIndex;
            // This holds the count, not the last index. With 3 items, index 1 moves to 2, while
            // index 2 fails index < 2 and stays put.
            int lastIndex = this.listBoxParameters.Items.Count;
            if (index >= 0 && index < lastIndex - 1)
            {
                this.SwapParameters(index, index + 1);
            }
        }
        private void SwapParameters(int oldIndex, int newIndex)
        {
            listBoxParameters.BeginUpdate();

            // Because the two indexes are adjacent, removing and reinserting swaps them. For
            // [a,b,c] with oldIndex 1 and newIndex 0, removal gives [a,c] and insertion gives
            // [b,a,c].
            object temp = listBoxParameters.Items[oldIndex];
            listBoxParameters.Items.Remove(temp);

            listBoxParameters.Items.Insert(newIndex, temp);

            MetaStoredProcedureParameter moved = this.parameters[oldIndex];
            this.parameters.RemoveAt(oldIndex);
            this.parameters.Insert(newIndex, moved);
            // Reselecting the moved item lets repeated clicks keep moving it, and raises
            // SelectedIndexChanged for ListBoxParametersSelectionChanged handlers.
            listBoxParameters.SelectedIndex = newIndex;

            listBoxParameters.EndUpdate();
        }

        #endregion

        #region Initialization
        private void InitializeEnumerations()
        {
            // Names, not values, are loaded; the Selected* properties parse them back with
            // Enum.Parse.
            string[] backends = System.Enum.GetNames(typeof(Backend));
            this.comboBoxBackend.Items.AddRange(backends);

            string[] parameterModes = System.Enum.GetNames(typeof(ParameterMode));
            this.comboBoxDirection.Items.AddRange(parameterModes);

            string[] parameterModeTypes = System.Enum.GetNames(typeof(OpenAccessType));
            this.comboBoxDataType.Items.AddRange(parameterModeTypes);
        }
        private void InitializeParameterSettings()
        {
            this.listBoxParameters.DisplayMember = "Name";

            // Must exist before the AddParameter calls below, which add to it.
            this.parameters = new List<MetaStoredProcedureParameter>();

            MetaStoredProcedureParameter parameter1 =
                new MetaStoredProcedureParameter("first", ParameterMode.IN, "Date");
            MetaStoredProcedureParameter parameter2 =
                new MetaStoredProcedureParameter("second", ParameterMode.IN, "Time");
            MetaStoredProcedureParameter parameter3 =
                new MetaStoredProcedureParameter("third", ParameterMode.IN, "Date");

            this.AddParameter(parameter1);
            this.AddParameter(parameter2);
            this.AddParameter(parameter3);

            // Gives SelectedDirection and SelectedDataType a selection to parse from the start.
            this.comboBoxDirection.SelectedIndex = 0;
            this.comboBoxDataType.SelectedIndex = 0;

            // Shows each MetaPersistentType by its Name once ReturnTypes loads them.
            this.comboBoxReturnType.DisplayMember = "Name";
        }

        #endregion
    }
}
