using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The commands of a model tree: the ones always offered, the ones for the selected nodes, and
    /// the delete command whose result tells what was removed.
    /// </summary>
    public interface ICommandProvider
    {
        Action BeginEditAction { get; set; }

        Action BringIntoViewAction { get; set; }

        IEnumerable<object> SelectedItems { get; set; }

        IList<ICommand> GetDefaultCommands();

        IList<ICommand> GetCommandsForSelection();

        ICommandWithResult<DeletionResult> DeleteCommand { get; }
    }
}
