namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that exposes project file information.
    /// </summary>
    public interface IProjectFile : IProjectItem
    {
        /// <summary>
        /// Gets a value that represents the name of the file.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets a value that represents the extension of the file.
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Gets or sets a value that represents the kind of default content a file.
        /// </summary>
        /// <value>A value that represents the kind of default content a file.</value>
        DefaultContentSource DefaultContentSource { get; set; }

        /// <summary>
        /// Gets or sets a value that represents the content of the file as a string.
        /// </summary>
        /// <remarks>
        /// Only supported for certain types of project files.
        /// </remarks>
        string StringContent { get; set; }

        /// <summary>
        /// Gets or sets a value that represents the content of the file as an array of bytes.
        /// </summary>
        byte[] BytesContent { get; set; }

        /// <summary>
        /// Gets a value that represents the folder containing the solution item.
        /// </summary>
        ISolutionDirectory SolutionDirectory { get; }
    }
}
