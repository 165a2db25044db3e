/*
 * Base class for services tied to one project file. The path is validated on every assignment,
 * including the one in the constructor, so an instance only ever holds a non-empty path that
 * existed when it was set.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using System;
    using System.IO;

    public abstract class ProjectService
    {
        private string projectFileFullName;

        protected ProjectService(string projectFileFullName)
        {
            this.ProjectFileFullName = projectFileFullName;
        }

        public string ProjectFileFullName
        {
            get
            {
                return this.projectFileFullName;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("projectFileFullName", "Value cannot be null or empty.");
                }

                // Existence is checked only at assignment time; the file may disappear later.
                if (!File.Exists(value))
                {
                    throw new ArgumentException(string.Format("Cannot find '{0}'.", value), "projectFileFullName");
                }

                this.projectFileFullName = value;
            }
        }
    }
}
