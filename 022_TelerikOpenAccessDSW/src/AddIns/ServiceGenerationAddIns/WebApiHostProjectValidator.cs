namespace Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns
{
    using System;

    using Telerik.OpenAccess.Extensibility;
    using Telerik.OpenAccess.Extensibility.Contracts;

    /// <summary>
    /// Implements the validator for Web API projects.
    /// </summary>
    public class WebApiHostProjectValidator
    {
        /// <summary>
        /// Validates the specified project. 
        /// </summary>
        /// <param name="webProject">
        /// The project to be validated.
        /// </param>
        /// <returns>
        /// Null if the project is valid. Otherwise error message.
        /// </returns>
        public string Validate(IProject webProject)
        {
            if (webProject == null)
            {
                throw new ArgumentNullException("webProject");
            }

            // Web Site projects are rejected before any framework check, whatever version they
            // target.
            if (webProject is VsWebSiteProject)
            {
                return "Incompatible Host Project: Web Site projects cannot be used with ASP.NET Web API";
            }

            var targetFramework = webProject.TargetFrameworkVersion;
            // Minor is never negative, so in practice only the major version decides. For example,
            // 3.5 fails and 4.0 passes.
            if (targetFramework.Major < 4 || webProject.TargetFrameworkVersion.Minor < 0)
            {
                return "Incompatible Host Project: Project should target Microsoft .Net Framework 4.0 or later";
            }

            return null;
        }
    }
}
