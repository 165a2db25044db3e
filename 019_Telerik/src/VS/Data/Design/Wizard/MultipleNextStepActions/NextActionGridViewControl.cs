/*
 * Lists the next-step actions in a grid, with an editable check box for each action, and runs the
 * ones that are checked. Call AddNewActionSet first, then BindControl so that columns are
 * generated from the action properties, then ConfigureControl to hide and lock them, and
 * ExecuteSelectedActions once the user confirms.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.VS.Data.Design.Wizard.MultipleNextStepActions
{
    /// <summary>
    /// Grid of the next actions: a check box to choose each action and its description, in the
    /// order the dialog gives them.
    /// </summary>
    public class NextActionGridViewControl : DataGridView
    {
        private readonly List<UserNextAction> actions = new List<UserNextAction>();

        public void AddNewActionSet(List<UserNextAction> nextActions)
        {
            this.actions.AddRange(nextActions);
        }

        public void BindControl()
        {
            this.AutoGenerateColumns = true;
            // Binds a snapshot of the list, so actions added later appear only after BindControl
            // runs again.
            this.DataSource = this.actions.ToList();
        }

        public void ConfigureControl()
        {
            this.AllowUserToAddRows = false;
            this.RowHeadersVisible = false;
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.Visible = column.DataPropertyName == "Selected" || column.DataPropertyName == "Description";
                column.ReadOnly = column.DataPropertyName != "Selected";
            }
        }

        public void ExecuteSelectedActions()
        {
            // Runs in list order; an exception from one action stops the ones after it.
            foreach (UserNextAction action in this.actions.Where(a => a.Selected))
            {
                action.Execute();
            }
        }
    }
}
