using System.ComponentModel.Design;

namespace Telerik.Data.Dsl.DslPackage
{

	/// <summary>
	/// Helper class that exposes all GUIDs used across VS Integration.
	/// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Bare extension with no leading dot, unlike DefaultDiagramExtension below which includes
        /// it.
        /// </summary>
        public const string DesignerFileExtension = "rlinq";
        public const string ProductName = "Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage";
        public const string CompanyName = "Telerik Corp.";
        public const string ProductVersion = "2.0.0.0";
        
        #region Package Guids

        // Extension/Domain model package.
        public const string EntityDiagramsPackageId = "0d646c43-ced0-421b-8e65-b293e8bda85b";

        // Editor Factory guids.
        public const string EntityDiagramsEditorFactoryId = "efd58ec6-5ccc-420d-a795-a73e650e37dc";

        #endregion

        #region File Extensions
        /// <summary>
        /// Includes the leading dot, so it can be appended to a file name as is.
        /// </summary>
        public const string DefaultDiagramExtension = ".diagram";
        #endregion

        #region CommandSet Object

        // Command set guid for our commands (used for command handling).
        public const string EntityDiagramsCommandSetId = "5515220a-72b9-4f36-858d-65df5fcb9ba3";

        /// <summary>
		/// Command for the .diagram tab in the Doc Data context menu.
		/// </summary>
        public static readonly CommandID EntityDiagramsDiagramMenu = new CommandID(new System.Guid(EntityDiagramsCommandSetId), 0x10000);

        /// <summary>
		/// Command for the .diagram Project/Solution explorer context menu.
		/// </summary>
        public static readonly CommandID EntityDiagramsExplorerMenu = new CommandID(new System.Guid(EntityDiagramsCommandSetId), 0x10001);

        /// <summary>
		/// Command for the ViewEntityDiagramsExplorer (so we can set code context to show our command in Edit menu).
		/// </summary>
        public static readonly CommandID ViewEntityDiagramsExplorerCommand = new CommandID(new System.Guid(EntityDiagramsCommandSetId), 0x0001);
        
        #endregion

        #region Template Resources

        /// <summary>
        /// Name of the item template archive for a new model.
        /// </summary>
        public const string DslModelItemTemplate = "EntityDiagrams.zip";

        #endregion

    }
}
