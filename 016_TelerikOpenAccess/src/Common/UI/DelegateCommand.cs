using System;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Delegate command.
    /// </summary>
    /// <typeparam name="T">The command type.</typeparam>
    public class DelegateCommand<T> : Command<T>
    {
        /// <summary>
        /// The command execution delegate.
        /// </summary>
        private readonly Action<T> execute;

        /// <summary>
        /// The command can execute delegate.
        /// </summary>
        private readonly Predicate<T> canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="execute">The command execution delegate.</param>
        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="execute">The command execution delegate.</param>
        /// <param name="canExecute">The command can execute delegate.</param>
        /// <exception cref="ArgumentNullException">If execute is null</exception>
        public DelegateCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // Fails here at construction rather than with a NullReferenceException on the first
            // Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute", "The given parameter cannot be null.");
            }

            this.execute = execute;
            // canExecute may be null; CanExecuteInternal then treats the command as always
            // executable.
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Execute the providet action.
        /// </summary>
        /// <param name="parameter">The command parameter</param>
        protected override void ExecuteInternal(T parameter)
        {
            this.execute(parameter);
        }

        /// <summary>
        /// Performs a check if the provided action could be executed.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns>True if the underlying action could be executed, otherwise false.</returns>
        protected override bool CanExecuteInternal(T parameter)
        {
            // With no predicate the result is true and the parameter is never inspected.
            return this.canExecute == null || this.canExecute(parameter);
        }
    }
}
