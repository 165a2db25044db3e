/*
 * ICommand that forwards execution to a delegate and the enable check to an optional predicate. An
 * optional Name serves as its display text.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Telerik.OpenAccess.Common.UI
{
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Overload resolution sends this call to the (execute, name) constructor, since that one
        /// needs no default argument. It then reaches the main constructor with no predicate and no
        /// name.
        /// </summary>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, string name)
            : this(execute, null, name)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute, string name = null)
        {
            this.Name = name;
            // A null execute delegate is rejected at construction, so Execute never has to check
            // it.
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion

        /// <summary>
        /// The text a menu shows for the command.
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            // Falls back to the type name when no name is set.
            return string.IsNullOrEmpty(this.Name) ? base.ToString() : this.Name;
        }

        #region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always enabled.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on its
            // own, such as after focus or keyboard changes, without this class raising the event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion
    }
}
