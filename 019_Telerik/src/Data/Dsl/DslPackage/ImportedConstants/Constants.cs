/*
 * Holds the fixed identifiers that the entity diagrams package shares: file extensions, product
 * and company strings, the package and editor factory GUIDs in string form, and the menu and
 * command IDs built from one command set GUID.
 */
using System;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.ComponentModel.Design;

namespace Telerik.Data.Dsl.DslPackage.ImportedConstants
{
	internal static class Constants
	{
        /// <summary>
        /// Unlike DefaultDiagramExtension, this value has no leading dot.
        /// </summary>
        public const string DesignerFileExtension = "rlinq";
        public const string ProductName = @"Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage";
		public const string CompanyName = @"Telerik Corp.";
        public const string ProductVersion = @"2.0.0.0";
        public const string EntityDiagramsPackageId = "0d646c43-ced0-421b-8e65-b293e8bda85b";
        public const string EntityDiagramsEditorFactoryId = "efd58ec6-5ccc-420d-a795-a73e650e37dc";
        public const string DefaultDiagramExtension = ".diagram";

        public const string EntityDiagramsCommandSetId = "5515220a-72b9-4f36-858d-65df5fcb9ba3";
        /// <summary>
        /// Each CommandID pairs the same command set GUID with a numeric ID, so the two menus and
        /// the view command differ only by that number, and the numbers must stay distinct within
        /// the set.
        /// </summary>
        public static readonly CommandID EntityDiagramsDiagramMenu = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x10000);
        public static readonly CommandID EntityDiagramsExplorerMenu = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x10001);
        public static readonly CommandID ViewEntityDiagramsExplorerCommand = new CommandID(new Guid(EntityDiagramsCommandSetId), 0x0001);

        public const string DslModelItemTemplate = "EntityDiagrams.zip";
    }
}
