/*
 * Copies the XML schema files shipped in the SDK directory into each detected Visual Studio
 * installation, deletes them again and tests that both are present. Targets sit two folders above
 * each installation directory under Xml\Schemas. CopyFile calls InstallationPaths.InitSchema
 * before reading the installation list.
 */
using System;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
    internal class SchemaFile
    {
        /// <summary>
        /// Targets are relative to each installation's VisualStudioDirectory, so one copy lands per
        /// installation.
        /// </summary>
        private const String VS_SCHEMAS_SUB_PATH = @"\..\..\Xml\Schemas\OpenAccess.xsd";
        private const String DSL_SCHEMAS_SUB_PATH = @"\..\..\Xml\Schemas\EntityDiagramsSchema.xsd";

        private InstallationPaths paths;
        /// <summary>
        /// Source paths relative to SdkDirectory; four alternative diagram schemas all map to the
        /// single DSL target.
        /// </summary>
        private String OPSchemaSubPath = @"\IDEIntegrations\Microsoft Visual Studio 2005\schema\OpenAccess.xsd";
        private String DSLSchemaSubPathVS8 = @"\..\dsl\GeneratedCode\EntityDiagramsSchema.xsd";
        private String DSLSchemaSubPathVS10 = @"\..\dsl2010\GeneratedCode\EntityDiagramsSchema.10.xsd";
        private String DSLSchemaSubPathVS11 = @"\..\dsl2012\GeneratedCode\EntityDiagramsSchema.10.xsd";
        private String DSLSchemaSubPathVS12 = @"\..\dsl2013\GeneratedCode\EntityDiagramsSchema.10.xsd";

        public SchemaFile(InstallationPaths paths)
        {
            this.paths = paths;
        }

        /// <summary>
        /// Skips installations without a directory; every copy overwrites an existing target.
        /// </summary>
        public void CopyFile()
        {
            this.paths.InitSchema();

            foreach (VisualStudioInstallation inst in this.paths.InstalledVisualStudios)
            {
                if (!String.IsNullOrEmpty(inst.VisualStudioDirectory))
                {
                    if (File.Exists(this.paths.SdkDirectory + this.OPSchemaSubPath))
                    {
                        File.Copy(this.paths.SdkDirectory + this.OPSchemaSubPath, inst.VisualStudioDirectory + VS_SCHEMAS_SUB_PATH, true);
                    }

                    // The four diagram-schema sources are tried in order and each one found
                    // overwrites the same target, so the last existing one wins: with both the
                    // dsl2010 and dsl2013 files present, the dsl2013 file remains. The choice is
                    // the same for every installation.
                    if (File.Exists(this.paths.SdkDirectory + this.DSLSchemaSubPathVS8))
                    {
                        File.Copy(this.paths.SdkDirectory + this.DSLSchemaSubPathVS8, inst.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH, true);
                    }

                    if (File.Exists(this.paths.SdkDirectory + this.DSLSchemaSubPathVS10))
                    {
                        File.Copy(this.paths.SdkDirectory + this.DSLSchemaSubPathVS10, inst.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH, true);
                    }

                    if (File.Exists(this.paths.SdkDirectory + this.DSLSchemaSubPathVS11))
                    {
                        File.Copy(this.paths.SdkDirectory + this.DSLSchemaSubPathVS11, inst.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH, true);
                    }
                    if (File.Exists(this.paths.SdkDirectory + this.DSLSchemaSubPathVS12))
                    {
                        File.Copy(this.paths.SdkDirectory + this.DSLSchemaSubPathVS12, inst.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH, true);
                    }

                }
            }    
        }

        /// <summary>
        /// Visits every installation, including those with an empty directory, and deletes only the
        /// targets that exist.
        /// </summary>
        public void DeleteFile()
        {
            foreach (VisualStudioInstallation inst in this.paths.InstalledVisualStudios)
            {
                String filename = inst.VisualStudioDirectory + VS_SCHEMAS_SUB_PATH;
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                filename = inst.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH;
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// True only when both the main schema and the diagram schema exist for that installation.
        /// </summary>
        internal bool CheckFile(VisualStudioInstallation i)
        {
            String filename = i.VisualStudioDirectory + VS_SCHEMAS_SUB_PATH;
            String dslfilename = i.VisualStudioDirectory + DSL_SCHEMAS_SUB_PATH;
            return File.Exists(filename) && File.Exists(dslfilename);
        }
    }
}
