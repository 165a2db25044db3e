namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System;
    using System.Linq;

    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Validates the presence of Global.asax file in the project. 
    /// </summary>
    public class GlobalAsaxPresenceValidator
    {
        /// <summary>
        /// Validates the specified project. 
        /// </summary>
        /// <param name="webProject">
        /// The project to be Validated.
        /// </param>
        /// <returns>
        /// Null if the project is valid. Otherwise error message.
        /// </returns>
        public string Validate(IProject webProject)
        {
            if (webProject == null)
            {
                // A null project is a caller error, not a validation result, so it throws instead
                // of returning a message.
                throw new ArgumentNullException("webProject");
            }

            // The name comparison is exact and case-sensitive, so "global.asax" would not be
            // found.
            var globalAsax = webProject.ProjectItems.FirstOrDefault(i => i.Name == "Global.asax");

            if (globalAsax == null)
            {
                return "Incompatible Host Project: There is no Global.asax in selected project!";
            }

            // Any physical file nested under Global.asax counts as its code-behind; the file name
            // is not checked.
            var globalAsaxCodeBehind = globalAsax.ProjectItems.Any(i => i.Kind == ProjectItemKind.PhysicalFile);

            if (!globalAsaxCodeBehind)
            {
                return "Incompatible Host Project: There is no code behid file for Global.asax in selected project!";
            }

            return null;
        }
    }
}
