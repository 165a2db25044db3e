/*
 * Base class for anything placed in a solution. It requires a non-empty Name and derives
 * UniqueName from it. FullPath is derived from whichever parent is set, the solution or a solution
 * directory, and falls back to Name. Dispose clears both parent links after the base class has
 * run.
 */
using System;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility
{
    public abstract class VsSolutionItem : VsSolutionModelObject, ISolutionItem
    {
        public abstract SolutionItemKind Kind
        {
            get;
        }

        /// <summary>
        /// A null or empty name throws ArgumentOutOfRangeException, so subclasses can rely on Name
        /// being non-empty.
        /// </summary>
        protected VsSolutionItem(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentOutOfRangeException("name", "The parameter cannot be null or empty string.");
            }

            Name = name;
            // Nests the name under a folder named after it without its extension, for example Name
            // P.csproj gives UniqueName P\P.csproj.
            UniqueName = PathUtility.Instance.Combine(PathUtility.Instance.GetFileNameWithoutExtension(Name), Name);
        }

        #region ISolutionItem Members

        public virtual string UniqueName
        {
            get;
            internal set;
        }

        public virtual string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// The solution takes precedence over a solution directory. Both use the parent's directory
        /// plus UniqueName, and with neither set the bare Name is returned.
        /// </summary>
        public virtual string FullPath
        {
            get
            {
                if (this.Solution != null)
                {
                    return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(this.Solution.FullPath), this.UniqueName);
                }

                if (this.SolutionDirectory != null)
                {
                    return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(this.SolutionDirectory.FullPath), this.UniqueName);
                }
                return this.Name;
            }

            // Assignments are discarded here, so the path is always derived; VsProject overrides
            // FullPath to store an explicit value.
            set { }
        }

        public virtual ISolution Solution
        {
            get;
            protected internal set;
        }

        public virtual ISolutionDirectory SolutionDirectory
        {
            get;
            protected internal set;
        }

        #endregion

        #region IDispose/INotify members

        /// <summary>
        /// Dropping the parent links makes FullPath fall back to Name after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                this.Solution = null;
                this.SolutionDirectory = null;
            }
        }

        #endregion
    }
}
