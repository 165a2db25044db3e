using System;
using System.Windows.Input;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Defines a command represented by <see cref="ICommand" />.
    /// </summary>
    /// <typeparam name="T">The type of the <see cref="ICommand.Execute(object)" /> and the <see cref="ICommand.CanExecute(object)" /> method parameter.</typeparam>
    public abstract class Command<T> : ICommand
    {
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Determines whether this <see cref="Command&lt;T&gt;"/> can execute with the specified parameter.
        /// </summary>
        /// <remarks>The execution depends on whether the specified parameter is null.</remarks>
        /// <param name="parameter">The parameter to be passed to the command.</param>
        /// <returns><b>true</b> if this command can be executed; otherwise, <b>false</b>.</returns>
        public bool CanExecute(object parameter)
        {
            // A null parameter becomes default(T) instead of being cast, because unboxing null to
            // a value-type T would throw. For T = int, a null parameter arrives as 0. Any other
            // parameter whose type is not T throws InvalidCastException.
            return parameter == null ? this.CanExecuteInternal(default(T)) : this.CanExecuteInternal((T)parameter);
        }

        /// <summary>
        /// Executes this command. 
        /// </summary>
        /// <remarks>The execution depends on whether the specified parameter is null.</remarks>
        /// <param name="parameter">The parameter to be passed to the command.</param>
        public void Execute(object parameter)
        {
            // Uses the same null rule as CanExecute, so both methods see the same argument for a
            // given parameter.
            if (parameter == null)
            {
                this.ExecuteInternal(default(T));
                return;
            }

            this.ExecuteInternal((T)parameter);
        }

        /// <summary>
        /// Raises the <see cref="CanExecuteChanged" /> event to indicate that this command can or cannot execute.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // WPF asks CanExecute again only when this event fires. Call this whenever a condition
            // read by CanExecuteInternal changes.
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Executes the logic.
        /// </summary>
        /// <param name="parameter">The parameter to be passed to the command.</param>
        protected abstract void ExecuteInternal(T parameter);

        /// <summary>
        /// Determines if the logic can be executed.
        /// </summary>
        /// <param name="parameter">The parameter to be passed to the command.</param>
        /// <returns><b>true</b> if the logic can be executed; otherwise, <b>false</b>.</returns>
        protected abstract bool CanExecuteInternal(T parameter);
    }
}
