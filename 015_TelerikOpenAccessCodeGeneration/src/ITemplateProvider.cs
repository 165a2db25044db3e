using System.Collections.Generic;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Allows extracting a package containing all necessary template files required for a telerik project
    /// to generate an OpenAccess model. 
    /// </summary>
    public interface ITemplateProvider
    {
        /// <summary>
        /// Gets the templates package.
        /// </summary>
        /// <param name="isVb">if set to <c>true</c> [is vb].</param>
        /// <returns>A collection of template files.</returns>
        IEnumerable<TemplateFile> GetTemplatePackage(bool isVb);
    }
}
