using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.IO;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;
using System.Windows.Input;

namespace Telerik.OpenAccess.Extensibility
{
    ///<exclude/>
    ///<internal_only/>
    public abstract class Command : ICommand
    {
        ///<summary>Defines the method to be called when the command is invoked.</summary>
        ///<param name="parameter">Data used to execute the command. If the command does not require data to be passed, this object can be set to null.</param>
        protected abstract void ExecuteInternal(object parameter);

        ///<summary>Defines the method that determines whether the command can execute in its current state.</summary>
        ///<param name="parameter">Data used to determine whether the command can execute. If the command does not require data to be passed, this object can be set to null.</param>
        ///<returns>true if command parameter is valid, otherwise false.</returns>
        protected abstract bool CanExecuteInternal(object parameter);

        ///<summary>Occurs when changes occur that affect the ability of the command to execute.</summary>
        public event EventHandler CanExecuteChanged;

        ///<summary>Determines whether the command can execute in its current state.</summary>
        ///<param name="parameter">Data used to determine whether the command can execute. If the command does not require data to be passed, this object can be set to null.</param>
        ///<returns>True if the command can be executed, otherwise false.</returns>
        public bool CanExecute(object parameter)
        {
            // Delegates to the derived class; the parameter is passed through unchanged, including
            // null.
            return CanExecuteInternal(parameter);
        }

        ///<summary>Executes the command.</summary>
        ///<param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // Execute does not check CanExecute first, so a caller that invokes it directly runs
            // the command even when CanExecute would return false.
            ExecuteInternal(parameter);
        }

        /// <summary>
        /// Raises the CanExecutedChanged event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // The handler is copied to a local first so a subscriber removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            EventHandler eventHandler = this.CanExecuteChanged;
            if (eventHandler != null)
            {
                // The sender is always this command and the arguments are always empty, so
                // listeners must query CanExecute again to learn the new state.
                eventHandler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Defines a simple implementation of the IPropertyData interface. 
    /// Instances of this class cannot be changed (which means they are immutable).
    /// This class is useful for messaging between different instances (like between two WPF user controls).
    /// </summary>
    public class PropertyData : IPropertyData
    {
        /// <summary>
        /// Both fields are set only in the constructor and have no setters, which keeps an instance
        /// unchanged after creation.
        /// </summary>
        private Type type;
        private object value;

        /// <summary>
        /// Creates a new instance of the PropertyData class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="type">The type of the value.</param>
        public PropertyData(object value, Type type)
        {
            this.value = value;
            this.type = type;
        }

        /// <summary>
        /// The type of the value.
        /// </summary>
        public Type Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The value.
        /// </summary>
        public object Value
        {
            get
            {
                return value;
            }
        }
    }

    ///<summary>Defines implementation of the common generic ICommand.</summary>
    ///<exclude/>
    ///<internal_only/>
    public class DelegateCommand : Command
    {
        #region Constructors

        ///<summary>Initializes a new instance of the DelegateCommand class. The <i>execute</i> cannot be null because in this case the command have nothing to execute - it means that <i>execute.Invoke()</i> will throw exception.</summary>
        ///<param name="execute">Defines the Action.</param>
        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        ///<summary>Initializes a new instance of the DelegateCommand class.</summary>
        ///<param name="execute">Defines the Action.</param>
        ///<param name="canExecute">Defines the Func.</param>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            // Rejected here so ExecuteInternal can call the delegate without a null check.
            if (execute == null)
            {
                throw new ArgumentNullException("execute", "The given parameter cannot be null.");
            }

            this.execute = execute;
            // A null canExecute is allowed and means the command can always execute.
            this.canExecute = canExecute;
        }

        #endregion Constructors

        ///<summary>Defines the method to be called when the command is invoked.</summary>
        ///<param name="parameter">Data used to execute the command. If the command does not require data to be passed, this object can be set to null.</param>
        ///<exclude/>
        ///<internal_only/>
        protected override void ExecuteInternal(object parameter)
        {
            // The command parameter is ignored because the stored delegate takes no arguments.
            this.execute();
        }

        ///<summary>Defines the method that determines whether the command can execute in its current state.</summary>
        ///<param name="parameter">Data used to determine whether the command can execute. If the command does not require data to be passed, this object can be set to null.</param>
        ///<returns>True if command is valid otherwise - false.</returns>
        ///<exclude/>
        ///<internal_only/>
        protected override bool CanExecuteInternal(object parameter)
        {
            // Without a canExecute delegate this always returns true.
            return this.canExecute == null ? true : this.canExecute();
        }


        #region Members

        private readonly Func<bool> canExecute;
        private readonly Action execute;

        #endregion
    }

    /// <summary>
    /// Keyed store that refuses duplicate and null keys and null values, and can answer with a
    /// fixed default for keys it does not hold.
    /// </summary>
    public class GenericRegister<TKey, TValue>
    {
        #region Constructors

        /// <summary>
        /// With returnDefaultValue false, GetItem throws for an unknown key; with true, it returns
        /// defaultValue instead.
        /// </summary>
        public GenericRegister(bool returnDefaultValue, TValue defaultValue)
        {
            this.items = new Dictionary<TKey, TValue>();

            this.ShouldReturnDefaultValue = returnDefaultValue;
            this.DefaultValue = defaultValue;
        }

        /// <summary>
        /// Uses default(TValue) as the fallback, for example null for reference types or 0 for int.
        /// </summary>
        public GenericRegister(bool returnDefaultValue)
            : this(returnDefaultValue, default(TValue))
        {
        }

        #endregion Constructors

        public TValue DefaultValue
        {
            get;
            set;
        }

        public bool ShouldReturnDefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// Optional hook that runs on every Register call after the null checks but before the
        /// duplicate check, so it may reject a key by throwing before anything is stored.
        /// </summary>
        public Action<TKey> RegistrationValidateAction
        {
            get;
            set;
        }

        public virtual void Register(TKey key, TValue value)
        {
            // For a value-type TKey this comparison is never true, so only reference and nullable
            // keys can fail here.
            if (key == null)
            {
                throw new ArgumentNullException("key", "The given parameter cannot be null.");
            }

            // Null values are refused, so a stored value is never null; GetItem can only return
            // null through DefaultValue.
            if (value == null)
            {
                throw new ArgumentNullException("value", "The given parameter cannot be null.");
            }

            if (this.RegistrationValidateAction != null)
            {
                this.RegistrationValidateAction(key);
            }

            // Registering an existing key always throws instead of replacing the value; a caller
            // must Unregister first.
            if (this.items.ContainsKey(key))
            {
                string message = string.Format("An item with the given key '{0}' is already registered. Please call Unregister first before calling Register.", key.ToString());
                throw new InvalidOperationException(message);
            }

            this.items.Add(key, value);
        }

        public virtual void Unregister(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key", "The given parameter cannot be null.");
            }

            // Unregistering an unknown key is a no-op, so repeated calls are harmless.
            if (this.items.ContainsKey(key) == false)
            {
                // silently 'unregister' the key if it is not present in the dictionary
                return;
            }

            this.items.Remove(key);
        }

        public virtual bool Contains(TKey key)
        {
            // Unlike the other members, Contains treats a null key as absent instead of throwing.
            if (key == null)
            {
                // silently return false if the key is not present in the dictionary
                return false;
            }

            return this.items.ContainsKey(key);
        }

        public virtual TValue GetItem(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key", "The given parameter cannot be null.");
            }

            // A missing key returns DefaultValue only while ShouldReturnDefaultValue is true; both
            // properties can be changed after construction, which changes this behaviour for later
            // calls.
            if (this.items.ContainsKey(key) == false)
            {
                if (this.ShouldReturnDefaultValue)
                {
                    return this.DefaultValue;
                }

                string message = string.Format("An item with the given key '{0}' is not registered. Please call Register first before calling Get.", key.ToString());
                throw new InvalidOperationException(message);
            }

            return this.items[key];
        }

        public virtual void Clear()
        {
            // Clears only the registered items; DefaultValue, ShouldReturnDefaultValue and the
            // validation hook keep their values.
            this.items.Clear();
        }

        #region Members

        private Dictionary<TKey, TValue> items;

        #endregion
    }


    /// <summary>
    /// Error logger class implementation.
    /// This is singleton (this means there can be a single inctance of its derived classes with help of Instance property) which is used to log errors.
    /// </summary>
    public class Logger : ILogger
    {
        #region Singletone members

        /// <summary>
        /// The field is volatile so the unlocked first read in the getter sees a fully published
        /// instance written by another thread.
        /// </summary>
        private static volatile ILogger instance;
        /// <summary>
        /// The same lock guards both the singleton swap and every Write, so all writes made through
        /// this class are serialised.
        /// </summary>
        private static object syncRoot = new Object();
        private static readonly LoggerSettings DefaultSettings = new LoggerSettings();

        #endregion Singletone members

        private Logger()
        {
            this.Initialize();
        }

        /// <summary>
        /// Gets or sets the singleton instance of the Logger
        /// </summary>
        public static ILogger Instance
        {
            get
            {
                // Double-checked locking: the outer check avoids taking the lock once an instance
                // exists, and the inner check stops two threads from each creating one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new Logger();
                        }
                    }
                }

                return instance;
            }

            set
            {
                // The setter accepts any ILogger, including null, in which case the next get
                // creates a new Logger.
                lock (syncRoot)
                {
                    if (value != instance)
                    {
                        instance = value;
                    }
                }
            }
        }

        private void Initialize()
        {
        }

        /// <summary>
        /// Writes a message into the log with the default LoggerSettings.
        /// </summary>
        /// <param name="sender">The sender who has logged the message.</param>
        /// <param name="message">The message to log.</param>
        /// <param name="parameters">Optional parameters which are replaced within the message via string.Format().</param>
        public virtual void Write(object sender, string message, params object[] parameters)
        {
            this.Write(sender, null, message, parameters);
        }

        /// <summary>
        /// Writes a message into the log with its own LoggerSettings.
        /// </summary>
        /// <param name="sender">The sender who has logged the message.</param>
        /// <param name="settings">The logging setting (if it is null the defaults are used).</param>
        /// <param name="message">The message to log.</param>
        /// <param name="parameters">Optional parameters which are replaced within the message via string.Format().</param>
        public virtual void Write(object sender, LoggerSettings settings, string message, params object[] parameters)
        {
            // Writes are serialised so concurrent messages are not interleaved in the file and the
            // main and fallback attempts for one message happen together.
            lock (syncRoot)
            {
                try
                {
                    // A null settings argument selects the shared defaults: the application base
                    // directory, Log.txt and the three-line pattern.
                    LoggerSettings loggerSettings = settings;
                    if (loggerSettings == null)
                    {
                        loggerSettings = DefaultSettings;
                    }

                    DateTime date = DateTime.Now;
                    // The timestamp uses the invariant culture so log entries read the same on any
                    // machine, while the message body below is formatted with the current culture.
                    string dateString = date.ToString(CultureInfo.InvariantCulture);
                    // Only the sender's type name is logged, never its ToString; a null sender
                    // gives an empty name.
                    string senderString = sender == null ? string.Empty : sender.GetType().ToString();
                    // The pattern receives the sender as {0}, the time as {1} and the formatted
                    // message as {2}, so a custom LogMessagePattern must keep that placeholder
                    // order.
                    string messageToLog = string.Format(CultureInfo.InvariantCulture, loggerSettings.LogMessagePattern, senderString, dateString, string.Format(CultureInfo.CurrentCulture, message, parameters));

                    // For example, with a base directory of C:\App and the default name, this is
                    // C:\App\Log.txt, and the fallback is Log.txt in the temp directory.
                    string filePath = PathUtility.Instance.Combine(loggerSettings.BaseDirectory, loggerSettings.LogFileName);

                    // alternative path is used when the main failed and when TryWrite succeded.
                    string alternativeFilePath = PathUtility.Instance.Combine(PathUtility.Instance.GetTempDirectoryPath(), loggerSettings.LogFileName);

                    // Holds whichever path received the message, so LogSaved reports the file that
                    // was actually written.
                    string fileToRaise = null;

                    // only the main path is tried every time - alternative path is tried only when TryWrite for the main path failed.
                    if (!this.TryWrite(filePath, messageToLog))
                    {
                        // Reached only when the main file cannot be written, for example because
                        // the base directory is read-only.
                        if (!this.TryWrite(alternativeFilePath, messageToLog))
                        {
                            // None of the paths succeded - nothing can be logged - return.
                            return;
                        }
                        else
                        {
                            fileToRaise = alternativeFilePath; // We log something but now to the alternativeFilePath - so we need to raise the correct event - 'Some object has logged something so this is the current log file.'
                        }
                    }
                    else
                    {
                        // Set only when the main path succeeded, so the alternative file is never
                        // touched in that case.
                        fileToRaise = filePath;
                    }

                    // If control reach this line something is logged - succesfully. (into filePath or into alternativeFilePath).
                    this.OnLogSaved(fileToRaise);  // INFORM - 'Some object has logged something so this is the current log file.'
                }
                catch (Exception)
                {
                    // logging should work silently and should not throw exceptions.
                }
            }
        }

        /// <summary>
        /// Writes a message into a file. Catches IOExceptions silently.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        /// <param name="content">The content to write.</param>
        /// <returns>True if the writing succeded, otherwise false - this mehod does not throw exception.</returns>
        /// <exception cref="ArgumentException">path is null or empty.</exception>
        protected virtual bool TryWrite(string path, string content)
        {
            // Only this guard throws; in Write the exception is caught by Write's own catch, so
            // the caller still sees no error.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("The given parameter cannot be null or empty string.", "path");
            }

            try
            {
                // Opened in append mode so each message is added to the end of an existing log and
                // the file is created if absent; disposal closes it before the next call.
                using (StreamWriter writer = new StreamWriter(path, true))
                {
                    writer.WriteLine(content);
                }

                return true;
            }
            catch (Exception)
            {
                // logging should work silently and should not throw exceptions.
            }

            // Any failure to open or write the file ends here, which makes Write try the
            // alternative path.
            return false;
        }

        /// <summary>
        /// Raises the LogSaved event.
        /// </summary>
        /// <param name="path">The path of the log file.</param>
        protected virtual void OnLogSaved(string path)
        {
            // Copied to a local before the null check so a concurrent unsubscribe cannot cause a
            // null invocation.
            EventHandler<LogSavedEventArgs> logSaved = LogSaved;
            if (logSaved != null)
            {
                // Raised while Write still holds the lock, so a handler that writes through
                // another thread's call to this logger would wait until it returns.
                logSaved(this, new LogSavedEventArgs(path));
            }
        }

        #region ILogger Members

        public event EventHandler<LogSavedEventArgs> LogSaved;

        #endregion ILogger Members
    }

    public class LoggerSettings
    {
        public LoggerSettings()
        {
            // The base directory is read when the settings object is created, so the shared
            // defaults keep the value seen on first use.
            this.BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            this.LogFileName = "Log.txt";
            // Placeholders: {0} sender type, {1} time, {2} message; each entry ends with an extra
            // line break, which leaves a blank line between entries.
            this.LogMessagePattern = "Sender: '{0}'\r\nTime:   '{1}'\r\n'{2}'\r\n";
        }

        public string BaseDirectory
        {
            get;
            set;
        }

        public string LogFileName
        {
            get;
            set;
        }

        public string LogMessagePattern
        {
            get;
            set;
        }
    }

    public class LogSavedEventArgs : EventArgs
    {
        public LogSavedEventArgs(string path)
        {
            this.Path = path;
        }

        public string Path
        {
            get;
            // The setter is protected so only the constructor or a derived class can change the
            // path after creation.
            protected set;
        }
    }

    /// <summary>
    /// Defines useful file extensions.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        /// Each extension keeps its leading dot so it can be appended to a file name directly, as
        /// CreateTempAssembly does.
        /// </summary>
        public static readonly string DLL = ".dll";
        public static readonly string EXE = ".exe";
        public static readonly string PDB = ".pdb";
        public static readonly string DomainModelFile = ".rlinq";
        public static readonly string CSharpFile = ".cs";
        public static readonly string VisualBasicFile = ".vb";
        public static readonly string ConfigFile = ".config";
        public static readonly string ResourcesFile = ".resx";
        public static readonly string AspWebPageFile = ".aspx";
        public static readonly string AspUserControlFile = ".ascx";
        public static readonly string AspMasterPageFile = ".master";
        public static readonly string VisualBasicProjectFile = ".vbproj";
        public static readonly string CSharpProjectFile = ".csproj";
    }

    /// <summary>
    /// Defines useful extension methods for the System.Reflection.Assembly class.
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Gathers instances of types which derive from the given type.
        /// </summary>
        /// <param name="assembly">The assembly whose types are searched.</param>
        /// <typeparam name="T">Provides base type.</typeparam>
        /// <returns>The collection of instances ('New' is called on types) of types which derive from the given type.</returns>
        public static List<T> GetInstances<T>(this Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly", "The given parameter cannot be null.");
            }

            List<T> instances = new List<T>();

            // The filter matches T itself and assignable types but skips interfaces and abstract types;
            // every match is passed to Activator.CreateInstance, so each needs a public
            // parameterless constructor or this call throws.
            IEnumerable<Type> types = assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
            foreach (Type type in types)
            {
                // Any constructor exception or a failed cast stops the loop and is not caught, so
                // a single bad type prevents any list from being returned.
                instances.Add((T)Activator.CreateInstance(type));
            }

            return instances;
        }
    }

    /// <summary>
    /// Defines useful extension methods for the System.CodeDom.Compiler.CompilerErrorCollection class.
    /// </summary>
    public static class CompilerErrorCollectionExtensions
    {
        /// <summary>
        /// Iterates over the collection and compiles text from all CompilerErrors in the collection.
        /// </summary>
        /// <param name="errors">The collection of errors.</param>
        /// <returns>Gets the text of all errors in the collection or string.Empty if the collection is null or empty.</returns>
        public static string ToText(this System.CodeDom.Compiler.CompilerErrorCollection errors)
        {
            // Both null and an empty collection give an empty string instead of throwing.
            if (errors == null || errors.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            // get text of all errors in the collection
            for (int i = 0; i < errors.Count; i++)
            {
                System.CodeDom.Compiler.CompilerError error = errors[i];

                // Warnings, null entries and errors without text are skipped, so a collection
                // holding only warnings also gives an empty string.
                if (error == null || error.IsWarning || string.IsNullOrEmpty(error.ErrorText))
                {
                    continue;
                }

                // Each error produces its text on one line followed by the file name and line
                // number.
                builder.AppendLine(error.ErrorText);
                // No line break is appended after the location, so the next error's text starts on
                // the same line as this location.
                builder.AppendFormat("{0} ({1})", error.FileName, error.Line);
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Defines useful extension methods for the System.Exception class.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Builds a text with the details of the exception and of its inner exceptions.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <returns>Formatted string.</returns>
        public static string ToText(this Exception exception)
        {
            // A null exception gives an empty string so callers can log without checking.
            if (exception == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            // Starts at depth 0, so the outer exception is not indented.
            ConstructMessage(builder, 0, exception);

            return builder.ToString();
        }

        private static void ConstructMessage(StringBuilder builder, int innerExceptionLevel, Exception exception)
        {
            if (innerExceptionLevel > 0)
            {
                // Each inner level is indented by one more tab, for example the second inner
                // exception by two tabs.
                builder.Append('\t', innerExceptionLevel);
            }

            // The order of the format arguments must match the placeholders in
            // ExceptionTextPattern: message, type, source, stack trace.
            builder.AppendLine(string.Format(ExceptionTextPattern, exception.Message, exception.GetType().ToString(), exception.Source, exception.StackTrace));

            if (exception.InnerException != null)
            {
                // Recurses once per inner exception, so the chain is written from outermost to
                // innermost.
                ConstructMessage(builder, innerExceptionLevel + 1, exception.InnerException);
            }
        }

        private static readonly string ExceptionTextPattern = "Exception Message: '{0}', Type: '{1}', Source: '{2}', StackTrace: '{3}'";
    }
}
