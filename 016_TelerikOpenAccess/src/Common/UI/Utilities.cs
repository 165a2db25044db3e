/*
 * Collects helpers for metadata and UI code. One part filters which metadata members count as
 * valid. Another is a command that keeps the return value of its last run. There is a replaceable
 * singleton wrapping file and path operations, and there are validators that check textual OrderBy
 * and GroupBy clauses against an entity type's public properties by reflection. Base view models
 * bind themselves to their view. The only shared state is the PathUtility singleton, which any
 * caller can swap through Instance. A view model must be constructed with a non-null view, because
 * the base constructor sets the view's DataContext and then calls the virtual InitializeTooltips
 * hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.OpenAccess.Common.UI
{
	using Telerik.OpenAccess.SPI.dataobjects;
    using Telerik.OpenAccess.Metadata;
    using System.Collections;
	
	static class DynamicDataMemberHelper
	{

        #region Helper classes
        /// <summary>
        /// A member passes only when it is not a version member, not an Int or LongInt identity
        /// key, and visible. Each check returns its neutral answer for anything that is not a
        /// MetaPrimitiveMember, so such a member always passes.
        /// </summary>
        internal static bool IsValidMember(MetaMember member)
        {
            // The primary-key flag is computed first because the internal-identity test only
            // applies to primary keys.
            bool isPrimaryKey = IsPrimaryKey(member);
            bool isInternalIdentityMember = IsInternalIdentityMember(member, isPrimaryKey);
            bool isVersionMember = IsVersionMember(member);
            bool isVisible = IsVisible(member);

            return !isVersionMember && !isInternalIdentityMember && isVisible;
        }

        #region Static Helper method
        /// <summary>
        /// Gets whether the specified member is a primary key.
        /// </summary>
        internal static bool IsPrimaryKey(MetaMember metaMember)
        {
            // Only primitive members carry the identity flag, so any other member kind is never
            // treated as a primary key.
            MetaPrimitiveMember primitiveMember = metaMember as MetaPrimitiveMember;
            if (primitiveMember == null)
            {
                return false;
            }

            return primitiveMember.IsIdentity;
        }

        internal static bool IsVersionMember(MetaMember member)
        {
            // As with identity, only primitive members carry a version flag.
            MetaPrimitiveMember primitiveMember = member as MetaPrimitiveMember;
            if (primitiveMember == null)
            {
                return false;
            }

            return primitiveMember.IsVersion;
        }

        /// <summary>
        /// Returns true only for a primary-key member whose declaring type uses an Int or LongInt
        /// identity type. For example, a primary key on a type with any other identity type returns
        /// false here and so is kept by IsValidMember.
        /// </summary>
        internal static bool IsInternalIdentityMember(MetaMember metaMember, bool isPrimaryKey)
        {
            if (!isPrimaryKey)
            {
                return false;
            }

            /*
             * To make the identity field editable add the value to the filter to toggle some types of identities.
             */
            IdentityType identType = metaMember.DeclaringType.IdentityType;
            return identType == IdentityType.Int
                   || identType == IdentityType.LongInt;
        }

        
        /// <summary>
        /// Non-primitive members count as visible. Primitive members report their own IsVisible
        /// flag, read through the MetaMember base type.
        /// </summary>
        internal static bool IsVisible(MetaMember metaMember)
        {
            MetaPrimitiveMember member = metaMember as MetaPrimitiveMember;
            if (member == null)
            {
                return true;
            }
            return ((MetaMember)member).IsVisible;
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// Wraps a delegate as a command whose Execute stores the delegate's return value in Result, so
    /// a caller runs Execute and then reads Result. Each run overwrites the previous Result.
    /// </summary>
    public class RelayCommandWithResult<T> : ICommandWithResult<T>
    {
        public RelayCommandWithResult(Func<object, T> execute, string name = null)
            : this(execute, null, name) { }

        /// <summary>
        /// execute is required, while canExecute may be null, in which case CanExecute always
        /// returns true. name is used only for ToString.
        /// </summary>
        public RelayCommandWithResult(Func<object, T> execute, Predicate<object> canExecute, string name = null)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
            this.Name = name;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// Subscriptions are forwarded to the WPF CommandManager.RequerySuggested event, so this
        /// class never raises CanExecuteChanged itself. Handlers are notified whenever WPF suggests
        /// a requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // If the delegate throws, the assignment never happens and Result keeps the value from
            // the previous run.
            Result = _execute(parameter);
        }

        public T Result { get; private set; }

        public string Name { get; set; }

        public override string ToString()
        {
            // Falls back to the default type-name text from object.ToString when Name is null or
            // empty.
            return string.IsNullOrEmpty(this.Name) ? base.ToString() : this.Name;
        }

        // Fields
        readonly Func<object, T> _execute;
        readonly Predicate<object> _canExecute;
    }
    /// <summary>
    /// Overridable wrapper over System.IO path and file calls, reached through a settable singleton
    /// so another IPathUtility can replace it. Its own logic lies in Combine, separator
    /// normalization and leading parent-segment handling.
    /// </summary>
    public class PathUtility : IPathUtility
    {
        /// <summary>
        /// Marks a path that starts by going up one directory, for example "..\" where the
        /// separator is a backslash. Each leading occurrence means one level up.
        /// </summary>
        private static readonly string RelativePathPattern = string.Format("..{0}", System.IO.Path.DirectorySeparatorChar);
        public static IPathUtility Instance
        {
            get
            {
                // Double-checked locking. The unlocked check skips the lock once an instance
                // exists, and the second check under the lock stops two threads from both creating
                // one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new PathUtility();
                        }
                    }
                }

                return instance;
            }

            // Replaces the shared implementation for all later callers. Setting null makes the
            // next get create a new PathUtility.
            set
            {
                lock (syncRoot)
                {
                    if (value != instance)
                    {
                        instance = value;
                    }
                }
            }
        }
        /// <summary>
        /// Private, so new PathUtility instances come only from the Instance getter.
        /// </summary>
        private PathUtility()
        {
        }

        public virtual char DirectorySeparatorChar
        {
            get
            {
                return System.IO.Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Strips each leading parent segment from path and moves directory up one level per
        /// segment. For example, directory C:\a\b\c and path "..\..\x.txt" become "..\x.txt" with
        /// C:\a\b, then "x.txt" with C:\a, giving C:\a\x.txt. If directory is null, or climbs past
        /// a root so Parent becomes null, only the stripped path is returned.
        /// </summary>
        public virtual string Combine(System.IO.DirectoryInfo directory, string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path", "The given parameter cannot be null.");
            }

            // Normalizing first lets forward and backward slashes both match the parent prefix.
            path = this.GetNormalizedPath(path);

            while (this.IsReleative(path))
            {
                path = this.GetParent(path);
                if (directory != null)
                {
                    directory = directory.Parent;
                }
            }

            if (directory != null)
            {
                return System.IO.Path.Combine(directory.FullName, path);
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Chooses a result by comparing the paths case-insensitively and by whether each is rooted
        /// or starts with the parent prefix. Equal paths return path1, and an empty side returns
        /// the other. A rooted or plain path absorbs a parent-relative one through the
        /// DirectoryInfo overload, and two plain relative paths are joined. Two rooted paths, or
        /// two parent-relative ones, are accepted only when one contains the other, and the
        /// containing one is returned.
        /// </summary>
        public virtual string Combine(string path1, string path2)
        {
            if (path1 == null)
            {
                throw new ArgumentNullException("path1", "The given parameter cannot be null.");
            }

            if (path2 == null)
            {
                throw new ArgumentNullException("path2", "The given parameter cannot be null.");
            }

            path1 = this.GetNormalizedPath(path1);
            path2 = this.GetNormalizedPath(path2);

            // The uppercase copies are used only for comparisons and rooting tests, so the
            // returned strings keep the caller's casing.
            string path1Upper = path1.ToUpperInvariant();
            string path2Upper = path2.ToUpperInvariant();

            if (path1Upper == path2Upper)
            {
                return path1;
            }

            if (path1Upper.Length == 0)
            {
                return path2;
            }

            if (path2Upper.Length == 0)
            {
                return path1;
            }

            // Example: C:\proj\src with ..\lib goes through the DirectoryInfo overload and yields
            // C:\proj\lib.
            if (System.IO.Path.IsPathRooted(path1Upper))
            {
                if (System.IO.Path.IsPathRooted(path2Upper))
                {
                    if (path1Upper.Contains(path2Upper))
                    {
                        return path1;
                    }
                    else if (path2Upper.Contains(path1Upper))
                    {
                        return path2;
                    }

                    // Example: C:\a with D:\b throws here, while C:\a\b with C:\a returns C:\a\b.
                    throw new InvalidOperationException("The two given types are rooted and cannot be combined, because no one of both contains the other.");
                }
                else
                {
                    return this.Combine(new System.IO.DirectoryInfo(path1), path2);
                }
            }
            else if (System.IO.Path.IsPathRooted(path2Upper))
            {
                return this.Combine(new System.IO.DirectoryInfo(path2), path1);
            }
            else
            {
                // Neither path is rooted here. A path that does not start with the parent prefix
                // acts as the base directory.
                if (!this.IsReleative(path1Upper))
                {
                    if (!this.IsReleative(path2Upper))
                    {
                        // Example: "src" and "gen\a.cs" become "src\gen\a.cs" where the separator
                        // is a backslash.
                        return System.IO.Path.Combine(path1, path2);
                    }
                    else
                    {
                        // DirectoryInfo resolves the plain relative path against the process's
                        // current directory, so this result is absolute even though neither input
                        // was rooted.
                        return this.Combine(new System.IO.DirectoryInfo(path1), path2);
                    }
                }
                else if (!this.IsReleative(path2Upper))
                {
                    return this.Combine(new System.IO.DirectoryInfo(path2), path1);
                }
                else
                {
                    if (path1Upper.Contains(path2Upper))
                    {
                        return path1;
                    }
                    else if (path2Upper.Contains(path1Upper))
                    {
                        return path2;
                    }

                    throw new InvalidOperationException("The two given types are relative and cannot be combined, because no one of both contains the other.");
                }
            }
        }

        public virtual System.IO.DirectoryInfo CreateDirectory(string path)
        {
            return System.IO.Directory.CreateDirectory(path);
        }

        public virtual System.IO.DirectoryInfo CreateDirectory(string path, System.Security.AccessControl.DirectorySecurity directorySecurity)
        {
            return System.IO.Directory.CreateDirectory(path, directorySecurity);
        }

        public virtual string GetDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Returns the last non-empty segment after normalization, so a trailing separator is
        /// ignored. For example, "C:\a\b\" gives "b", and a path made only of separators gives an
        /// empty string. A null path throws NullReferenceException during normalization.
        /// </summary>
        public virtual string GetDirectoryShortName(string path)
        {
            path = this.GetNormalizedPath(path);
            string[] splittedPath = path.Split(new char[] { System.IO.Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            if (splittedPath != null && splittedPath.Length > 0)
            {
                return splittedPath[splittedPath.Length - 1];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike Path.GetFileName, this returns an empty string for any path without an extension.
        /// "C:\a\readme" gives "", while "C:\a\b.txt" gives "b.txt".
        /// </summary>
        public virtual string GetFileName(string path)
        {
            if (System.IO.Path.HasExtension(path))
            {
                return System.IO.Path.GetFileName(path);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same extension rule as GetFileName: "C:\a\b.txt" gives "b", and a path without
        /// an extension gives "".
        /// </summary>
        public virtual string GetFileNameWithoutExtension(string path)
        {
            if (System.IO.Path.HasExtension(path))
            {
                return System.IO.Path.GetFileNameWithoutExtension(path);
            }
            else
            {
                return string.Empty;
            }
        }

        public virtual string GetExtension(string path)
        {
            if (System.IO.Path.HasExtension(path))
            {
                return System.IO.Path.GetExtension(path);
            }
            else
            {
                return string.Empty;
            }
        }

        public virtual string ChangeExtension(string path, string extension)
        {
            return System.IO.Path.ChangeExtension(path, extension);
        }

        public virtual bool ExistsFile(string path)
        {
            return System.IO.File.Exists(path);
        }

        public virtual bool ExistsDirectory(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        public virtual string GetFileContentString(string path)
        {
            return System.IO.File.ReadAllText(path);
        }

        public virtual string GetFileContentString(string path, System.Text.Encoding encoding)
        {
            return System.IO.File.ReadAllText(path, encoding);
        }

        public virtual void WriteFileContent(string path, string content)
        {
            System.IO.File.WriteAllText(path, content);
        }

        public virtual void WriteFileContent(string path, string content, System.Text.Encoding encoding)
        {
            System.IO.File.WriteAllText(path, content, encoding);
        }

        public virtual byte[] GetFileContentBytes(string path)
        {
            return System.IO.File.ReadAllBytes(path);
        }

        public virtual void WriteFileContent(string path, byte[] content)
        {
            System.IO.File.WriteAllBytes(path, content);
        }

        public virtual System.IO.FileStream GetFileStream(string path, System.IO.FileMode mode)
        {
            return System.IO.File.Open(path, mode);
        }

        public virtual System.IO.FileStream GetFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access)
        {
            return System.IO.File.Open(path, mode, access);
        }

        public virtual bool IsPathRooted(string path)
        {
            return System.IO.Path.IsPathRooted(path);
        }

        public virtual string GetTempDirectoryPath()
        {
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Never overwrites, so an existing destination file makes File.Copy throw.
        /// </summary>
        public virtual void CopyFile(string sourceFilePath, string destinationFilePath)
        {
            System.IO.File.Copy(sourceFilePath, destinationFilePath, false);
        }

        public virtual void CopyFile(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            System.IO.File.Copy(sourceFilePath, destinationFilePath, overwrite);
        }

        public virtual string CopyFile(string sourceFilePath, string destinationDirectory, string destinationFileName)
        {
            return this.CopyFile(sourceFilePath, destinationDirectory, destinationFileName, false);
        }

        /// <summary>
        /// Joins the destination directory and file name, copies to that path and returns the path
        /// so the caller learns where the copy landed.
        /// </summary>
        public virtual string CopyFile(string sourceFilePath, string destinationDirectory, string destinationFileName, bool overwrite)
        {
            string destinationFilePath = System.IO.Path.Combine(destinationDirectory, destinationFileName);
            this.CopyFile(sourceFilePath, destinationFilePath, overwrite);
            return destinationFilePath;
        }

        /// <summary>
        /// A path with an extension that is not an existing directory is taken as a file path and
        /// reduced to its parent directory. For example, "C:\out\a.dll" gives "C:\out", while an
        /// existing directory "C:\out.v2" is returned unchanged.
        /// </summary>
        public virtual string GetSafeDirectoryName(string path)
        {
            if (System.IO.Path.HasExtension(path) && !System.IO.Directory.Exists(path))
            {
                return System.IO.Path.GetDirectoryName(path);
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Only a leading parent prefix counts, so "a\..\b" is not treated as relative. A null path
        /// answers false instead of throwing.
        /// </summary>
        protected virtual bool IsReleative(string path)
        {
            if (path == null)
            {
                return false;
            }
            return path.StartsWith(PathUtility.RelativePathPattern, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Removes exactly one prefix-length run from the front of the path. Callers check
        /// IsReleative first, and a string shorter than the prefix throws.
        /// </summary>
        protected virtual string GetParent(string relativePath)
        {
            if (relativePath == null)
            {
                throw new ArgumentNullException("relativePath", "The parameter cannot be null.");
            }

            if (relativePath.Length < PathUtility.RelativePathPattern.Length)
            {
                throw new InvalidOperationException("The given path is not a valid relative path");
            }

            return relativePath.Substring(PathUtility.RelativePathPattern.Length);
        }

        /// <summary>
        /// Converts the foreign separator to the platform one. "a/b\c" becomes "a\b\c" where the
        /// separator is a backslash and "a/b/c" where it is a slash. Any other separator leaves the
        /// path as given.
        /// </summary>
        protected virtual string GetNormalizedPath(string path)
        {
            if (System.IO.Path.DirectorySeparatorChar.Equals('\\'))
            {
                return path.Replace('/', System.IO.Path.DirectorySeparatorChar);
            }
            else if (System.IO.Path.DirectorySeparatorChar.Equals('/'))
            {
                return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// This member is not virtual, so an overriding implementation cannot change it.
        /// Directory.GetFiles with a pattern searches the top directory only.
        /// </summary>
        public IEnumerable<string> GetFiles(string path, string searchPattern)
        {
            return System.IO.Directory.GetFiles(path, searchPattern);
        }

        /// <summary>
        /// Volatile, so the unlocked read in the Instance getter sees an instance written under the
        /// lock.
        /// </summary>
        private static volatile IPathUtility instance;

        private static object syncRoot = new object();

    }
    /// <summary>
    /// Contains validation utility methods for EDM oriented information.
    /// </summary>
    public static class ValidationUtils
    {
        #region Utility methods
        /// <summary>
        /// Splits the clause on commas and drops blank entries. It strips an optional asc or desc
        /// suffix from each entry and checks the remaining name, which may be dotted, against the
        /// type's public properties. It stops at the first failure and appends its message to
        /// errorMessage. A null or empty clause is valid. Example: for a type with only a Name
        /// property, "Name desc, Age" passes Name and fails on Age.
        /// </summary>
        public static bool ValidateOrderByParameterClause(Type entityType, string parameterClause, ref string errorMessage)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType", "The paramater cannot be null!");
            }

            const string clauseSplitSeparator = ",";
            bool result = true;
            if (!string.IsNullOrEmpty(parameterClause))
            {
                var orderByParams = parameterClause.Split(new string[] { clauseSplitSeparator }, StringSplitOptions.RemoveEmptyEntries);

                // The entries are trimmed and filtered here, so GetClearParameter, which throws on
                // blank input, only ever receives non-empty text.
                var singleOrderByParams = orderByParams
                    .Select(p => p.Trim())
                    .Where(p => !string.IsNullOrEmpty(p));

                foreach (var singleOrderByParameter in singleOrderByParams)
                {
                    string parameterToValidate = GetClearParameter(singleOrderByParameter);
                    if (!ValidateSingleOrderByParameter(entityType, parameterToValidate))
                    {
                        errorMessage += String.Format(" The written OrderBy Expression is not correct! The type \"{0}\" doesn't have any property with name \"{1}\"!", entityType, parameterToValidate);
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The whole clause must name one property, matched case-insensitively. The check fails
        /// when no property matches, or when the property's type is a PersistenceCapable type or a
        /// constructed IList&lt;T&gt;. On failure errorMessage is overwritten rather than appended
        /// to. A list such as "Name, Age" matches no property name and so fails.
        /// </summary>
        public static bool ValidateGroupByParameterClause(Type entityType, string parameterClause, ref string errorMessage)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(parameterClause))
            {
                var properties = entityType.GetProperties();
                var groupByProperty = properties.FirstOrDefault(pi => pi.Name.Equals(parameterClause, StringComparison.InvariantCultureIgnoreCase));
                if (groupByProperty != null)
                {
                    if (typeof(PersistenceCapable).IsAssignableFrom(groupByProperty.PropertyType) ||
                        groupByProperty.PropertyType.IsGenericType &&
                        groupByProperty.PropertyType.GetGenericTypeDefinition() == typeof(IList<>))
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }

                if (!result)
                {
                    errorMessage = string.Format(" The written GroupBy Expression is not correct! The type \"{0}\" either doesn't have any property with name \"{1}\" or has such property but it is a complex type!", entityType, parameterClause);
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds a comma list without blank entries, trimming each item and joining the items
        /// with ", ". For example, " a ,, b , " splits into " a ", " b ", " ", keeps the first two
        /// and returns "a, b". Input made only of commas or spaces returns an empty string.
        /// </summary>
        public static string RemoveUnnecessaryCommasAndEmptySpaces(string parameterClause)
        {
            if (parameterClause == null)
            {
                throw new ArgumentNullException("parameterClause", "The parameterClause cannot be null!");
            }

            var parameters = parameterClause.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
            var nonEmptyParameters = parameters.Where(pc => !string.IsNullOrEmpty(pc.Trim()))
                .ToArray();

            StringBuilder sb = new StringBuilder();
            int count = nonEmptyParameters.Length;
            for (int i = 0; i < count; i++)
            {
                sb.Append(nonEmptyParameters[i].Trim());
                //only when it's not the last element will be added a single comma.
                if (i != nonEmptyParameters.Length - 1)
                {
                    sb.Append(", ");
                }
            }

            string result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Returns the bare name from an entry such as "Name DESC", where asc or desc match
        /// case-insensitively. A single word, three or more words, or a pair whose second word is
        /// not asc or desc is returned unchanged. "Name descending", for instance, then fails the
        /// property lookup as a whole.
        /// </summary>
        private static string GetClearParameter(string parameter)
        {
            if (string.IsNullOrEmpty(parameter) || string.IsNullOrEmpty(parameter.Trim()))
            {
                throw new InvalidOperationException("The provided parameter is null or empty string!");
            }

            string clearParameter = parameter.Trim();

            const string parameterSplitSeparator = " ";
            // Empty entries are removed, so runs of spaces collapse and "Name   asc" still yields
            // two parts. Tabs are not treated as separators.
            string[] subParams = clearParameter.Split(new string[] { parameterSplitSeparator }, StringSplitOptions.RemoveEmptyEntries);
            if (subParams.Length == 2)
            {
                string possiblePostfix = subParams.Last();//the last string should be the 'asc' or the 'desc' keywords, 

                if (possiblePostfix.Equals("desc", StringComparison.InvariantCultureIgnoreCase) ||
                    possiblePostfix.Equals("asc", StringComparison.InvariantCultureIgnoreCase))
                {
                    return subParams[0];//the first subparam is the name of the column.
                }
            }

            return parameter;
        }

        /// <summary>
        /// Walks a dotted path recursively. The segment before the first dot must be a property of
        /// type, and the rest is validated against that property's type. For example,
        /// "Customer.Address.City" checks Customer on the entity, Address on Customer's type and
        /// City on Address's type. A trailing or leading dot produces an empty segment, which no
        /// property matches, so the check fails.
        /// </summary>
        private static bool ValidateSingleOrderByParameter(Type type, string parameterToValidate)
        {
            bool result = true;
            if (parameterToValidate.Contains('.'))//only when the property is of complex type the orderby parameter has format of PropertyName.Subpropname
            {
                int firstInstance = parameterToValidate.IndexOf('.');//get the first '.' occurence.
                string firstParam = parameterToValidate.Substring(0, firstInstance);//the first property is before the first '.' and always exists!
                result = result && ValidateSingleOrderByParameter(type, firstParam);
                if (!result)
                    return false;

                if (parameterToValidate.Length >= firstInstance + 1)//there is information after the period.
                {
                    var nextParam = parameterToValidate.Substring(firstInstance + 1);
                    var subProperty = type.GetProperties().FirstOrDefault(p => p.Name.Equals(firstParam, StringComparison.InvariantCultureIgnoreCase));

                    if (subProperty != null)
                    {
                        result = result && ValidateSingleOrderByParameter(subProperty.PropertyType, nextParam);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A segment without a dot passes when any public property has that name, ignoring
                // case.
                result = type.GetProperties().Any(pi => pi.Name.Equals(parameterToValidate, StringComparison.InvariantCultureIgnoreCase));
            }
            return result;
        }
        #endregion

    }
    /// <summary>
    /// The basic implementation of a view model.
    /// </summary>
    /// <typeparam name="TView">Concrete type of a control that represents the user interface.</typeparam>
    public abstract partial class ViewModelBase<TView> : System.ComponentModel.INotifyPropertyChanged, IViewModel
        where TView : IView
    {

        #region Construction and Destruction
        /// <param name="view">The view that represents the UI of the ViewModel.</param>
        public ViewModelBase(TView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // The field is set before View is read. DataContext is pointed at this view model so
            // the view's bindings resolve against it.
            this.view = view;
            TView currentView = this.View;
            currentView.DataContext = this;

            // This is a virtual call from the constructor, so an override runs before the derived
            // constructor's body and cannot rely on fields that body sets.
            this.InitializeTooltips();

        }
        #endregion
        #region Public Access
        /// <summary>
        /// Gets the UI that is represented by the ViewModel.
        /// </summary>
        public TView View
        {
            get { return this.view; }
        }
        #endregion
        #region View model internal implementation
        /// <summary>
        /// Empty hook for derived view models, called once from the base constructor.
        /// </summary>
        internal virtual void InitializeTooltips()
        {

        }
        #endregion
        #region Notification Events
        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Sends this view model as sender. Nothing happens when there are no subscribers.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Fires the PropertyChanged event with an instance of PropertyChangedEventArgs.
        /// </summary>
        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, args);
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Fields
        TView view;
        #endregion
        #region IRecipeViewModel Members
        /// <summary>
        /// Explicit implementation that exposes the same view as IView to callers that only know
        /// IViewModel.
        /// </summary>
        IView IViewModel.View
        {
            get { return this.view; }
        }
        #endregion
        /// <summary>
        /// Returns an empty string instead of the type name, so ToString-based display of a view
        /// model shows nothing.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Provides a basic, default implementation for view models. 
    /// </summary>
    /// <typeparam name="TView"></typeparam>
    public abstract class PartViewModel<TView> : ViewModelBase<TView>, IPartViewModel, System.ComponentModel.IDataErrorInfo
        where TView : IView
    {
        #region Construction
        /// <param name="view">The initial view to represent the UI. Do not call any other method on this instance thereafter.</param>
        public PartViewModel(TView view)
            : base(view)
        {
            // The backing field starts as false, so this assignment goes through the setter and
            // raises PropertyChanged for IsDataValid.
            this.IsDataValid = true;
        }
        #endregion

        #region Public Access
        public abstract string Title { get; }
        public abstract string ShortName { get; }
        /// <summary>
        /// Gets a flag whether the current view contains valid data.
        /// </summary>
        public virtual bool IsDataValid
        {
            get { return this.isDataValid; }
            set
            {
                // PropertyChanged is raised only on an actual change, so assigning the same value
                // again does not notify bindings.
                if (this.isDataValid != value)
                {
                    this.isDataValid = value;
                    OnPropertyChanged("IsDataValid");
                }

            }
        }
        #endregion

        #region IRecipeViewModel Members
        /// <summary>
        /// Explicit IPartViewModel implementation that forwards to the typed View.
        /// </summary>
        IView Telerik.OpenAccess.Common.UI.IPartViewModel.View
        {
            get { return this.View; }
        }
        #endregion
        bool isDataValid;

        #region IDataErrorInfo Members

        /// <summary>
        /// The object-level IDataErrorInfo error is always empty. Per-property errors come from the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }



        #endregion
        #region IProjectPartViewModel Members
        public virtual TooltipData TooltipData
        {
            get
            {
                return null;
            }
        }
        public virtual string SubTitle
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion
        #region IProjectPartViewModel Members

        /// <summary>
        /// By default no page is skippable.
        /// </summary>
        public virtual bool IsPageSkippable
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region IProjectPartViewModel Members

        /// <summary>
        /// Lifecycle hooks with empty defaults. Each receives the IStoreDataContainer passed by its
        /// caller, so derived parts override only the steps they need.
        /// </summary>
        public virtual void Initialize(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {
        }

        public virtual void Activate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {

        }

        public virtual void Deactivate(Telerik.OpenAccess.Metadata.IStoreDataContainer session)
        {

        }

        public virtual void Finish()
        {

        }
        public virtual void Cancel()
        {
        }

        public virtual void Validate()
        {

        }

        #endregion

        #region IPartViewModel Members

        /// <summary>
        /// The IDataErrorInfo indexer delegates to ValidateProperty. An empty string, which is that
        /// method's default, means the property has no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string error = this.ValidateProperty(propertyName);
                return error;
            }
        }

        #endregion
        #region IProjectPartViewModel Members

        public virtual string ValidateProperty(string propertyName)
        {
            return string.Empty;
        }

        #endregion

        #region IPartViewModel Members

        public virtual void FocusInvalidChildView()
        {
        }

        #endregion
        #region IPartViewModel Members

        /// <summary>
        /// Returns true here regardless of IsDataValid.
        /// </summary>
        public virtual bool CanNavigateForward()
        {
            return true;
        }

        #endregion

        #region UI convenience
        /// <summary>
        /// These message-box helpers are modal and block the calling thread until the user closes
        /// the box.
        /// </summary>
        internal virtual void ShowError(string message)
        {
            System.Windows.MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
        }

        internal virtual void ShowInformation(string message)
        {
            System.Windows.MessageBox.Show(message, "Information", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Returns true only when the user picks Yes, and GetConfirmation follows the same rule.
        /// </summary>
        internal virtual bool ShowWarning(string message)
        {
            System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(message, "Warning", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation);

            return (result == System.Windows.MessageBoxResult.Yes);
        }

        internal virtual bool GetConfirmation(string message)
        {
            System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(message, "Confirm", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
            return (result == System.Windows.MessageBoxResult.Yes);
        }
        #endregion
    }
}
