using System.Windows.Input;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A command that keeps what its last execution returned.
    /// </summary>
    public interface ICommandWithResult<T> : ICommand
    {
        T Result { get; }
    }
}
