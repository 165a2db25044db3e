using System.Collections.Generic;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Provides a way to "consume" project templates. 
    /// The consumption implementation is up to the object that implements this interface.
    /// </summary>
    public interface ITemplateConsumer
    {
        /// <summary>
        /// Passes template file package for some additional processing and\or copying to the appropriate destination folder.
        /// </summary>
        /// <param name="templatePackage">A collection of teplate files</param>
        /// <param name="destinationFolder">The destination folder of the template files.</param>
        void SetTemplatePackage(IEnumerable<TemplateFile> templatePackage, string destinationFolder);
    }
}
