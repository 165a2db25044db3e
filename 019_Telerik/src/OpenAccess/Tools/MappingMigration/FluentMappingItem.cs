/*
 * Generates fluent mapping source code by running a T4 template through the text templating
 * Engine. The template comes from the project's TelerikDataAccessCustomConversionTemplates folder
 * when that folder holds a file for the project's language; otherwise it comes from the default
 * location under the DSL directory. Its $...$ placeholders are replaced with namespace, assembly,
 * connection, path and version values before processing. Any failure, including template errors
 * reported by the host, is rethrown wrapped in one general exception.
 */
using Microsoft.VisualStudio.TextTemplating;
using System;
using System.IO;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Config.Sql;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.UI.Logging;
using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    internal class FluentMappingItem : UpdateItem
    {
        private string connectionId;
        private string assemblyPath;
        
        /// <summary>
        /// Collects the engine's output and errors; Update checks its Errors after processing.
        /// </summary>
        private TextTemplatingHost host;
        private Engine engine;

        public FluentMappingItem(UpdateContext context, string connectionId, string assemblyPath) : base(context)
        {
            var serviceProvider = ServiceLocator.ServiceProvider;
            this.host = new TextTemplatingHost(serviceProvider);
            this.engine = new Engine();
            
            this.connectionId = connectionId;
            this.assemblyPath = assemblyPath;
        }

        public override void Update()
        {
            try
            {
                string patchedContent = this.GetPatchedTemplate();

                this.engine.ProcessTemplate(patchedContent, this.host);
                if (this.host.Errors.HasErrors)
                {
                    // Turns reported template errors into an exception so the catch below wraps
                    // them; the individual errors stay in host.Errors, not in the exception.
                    throw new Exception();
                }

                // Success is logged only when processing finished without host errors.
                this.UpdateContext.LoggerService.LogEvent(EventType.Success, SourceType.Updater, this.FullPath, string.Format("Added the {0} file to the project.", "Fluent Mapping Source"));
            }
            catch (Exception error)
            {
                throw new Exception("There was an exception during the Fluent API code generation process.", error);
            }
        }

        public string GetPatchedTemplate()
        {
            string templateContent = this.GetTemplateContent();

            var dslPath = Telerik.VS.Data.Design.Utils.GetAbsoluteDslDirPath();

            // Ensures a trailing separator, so "dir" becomes "dir\" on Windows, before the path is
            // substituted into the template.
            if (!dslPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dslPath += Path.DirectorySeparatorChar;
            }

            var projectNamespace = this.UpdateContext.UpdatedProject.ProjectNamespace;
            var rootPath = this.GetIncludesPath();
            var dslAssemblyName = this.GetDslAssemblyName(dslPath);

            // Placeholders are matched literally and case-sensitively, and any that are absent are
            // left as they are; a null assemblyPath or connectionId removes its placeholder, since
            // Replace with null substitutes nothing.
            var file = templateContent
                            .Replace("$Namespace$", projectNamespace)
                            .Replace("$AssemblyPath$", this.assemblyPath)
                            .Replace("$ConnectionId$", this.connectionId)
                            .Replace("$TemplatesRootPath$", rootPath)
                            .Replace("$ProductVersion$", typeof(MetadataContainer).Assembly.GetName().Version.ToString())
                            .Replace("$DslAssemblyPath$", dslPath)
                            .Replace("$DslAssemblyName$", dslAssemblyName)
                            .Replace("$ProjectName$", this.UpdateContext.UpdatedProject.Project.Name)
                            .Replace("$ProjectPath$", this.UpdateContext.UpdatedProject.Project.FullName);

            return file;
        }

        private string GetDslAssemblyName(string dslDirPath)
        {
            var dslAssemblyNameOrig = typeof(Telerik.Data.Dsl.DslBridge).Assembly.GetName().Name;
            // When the DSL assembly's simple name contains "10", a file path is returned: its name
            // plus ".dll", joined onto the DSL directory. Otherwise the full display name is
            // returned.
            if (dslAssemblyNameOrig.Contains("10"))
            {
                dslAssemblyNameOrig += ".dll";
                return Path.Combine(dslDirPath, dslAssemblyNameOrig);
            }
            else
            {
                return typeof(Telerik.Data.Dsl.DslBridge).Assembly.FullName;
            }
        }

        public string GetTemplateContent()
        {
            // A custom template, when present, overrides the default one; either way, a missing
            // file ends in an exception naming the path.
            string template = this.GetPathToCustomTemplates() ?? this.GetTemplateFullPath();
            if (!File.Exists(template))
            {
                throw new Exception(string.Format("The template for fluent API code generation does not exist in the following location {0}.", template));
            }

            var content = File.ReadAllText(template);
            return content;
        }

        public string GetTemplateFullPath()
        {
            string dslRootFolder = Telerik.VS.Data.Design.Utils.GetAbsoluteDslDirPath();
            string templatePath = this.GetTemplateRelativePath();
            string filePath = Path.Combine(dslRootFolder, templatePath);
            return filePath;
        }

        private string GetTemplateRelativePath()
        {
            // The language GUID is compared exactly: the first value selects the C# template and
            // the second the Visual Basic one, and any other language throws.
            if (this.UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return @"CodeGenerationTemplates\FluentMapping\CSharp\FluentMappingCS.tt";
            }

            if (this.UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return @"CodeGenerationTemplates\FluentMapping\VisualBasic\FluentMappingVB.tt";
            }

            throw new InvalidOperationException("Unknown project language.");
        }

        private string GetPathToCustomTemplates()
        {
            // Returns null when no custom template for the project's language exists, which makes
            // GetTemplateContent fall back to the default template.
            string baseContenDir = Path.Combine(this.UpdateContext.UpdatedProject.ProjectDirectory, "TelerikDataAccessCustomConversionTemplates");
            string fileName = this.GetTemplateFileName();
            string fullFilePath = Path.Combine(baseContenDir, fileName);
            if (!File.Exists(fullFilePath))
            {
                return null;
            }

            return fullFilePath;
        }

        private string GetTemplateFileName()
        {
            if (this.UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return "FluentMappingCS.tt";
            }

            if (this.UpdateContext.UpdatedProject.ProjectLanguage == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}")
            {
                return "FluentMappingVB.tt";
            }

            throw new InvalidOperationException("Unknown project language.");
        }

        /// <summary>
        /// Uses the same test as GetPathToCustomTemplates, so includes come from the custom folder,
        /// with a trailing backslash, exactly when the template does.
        /// </summary>
        private string GetIncludesPath()
        {
            string baseContenDir = Path.Combine(this.UpdateContext.UpdatedProject.ProjectDirectory, "TelerikDataAccessCustomConversionTemplates");
            string fileName = this.GetTemplateFileName();
            string fullFilePath = Path.Combine(baseContenDir, fileName);
            if (!File.Exists(fullFilePath))
            {
                var defaultIncludesFolder = Telerik.VS.Data.Design.Utils.GetIncludesDirectory(this.UpdateContext.UpdatedProject.ProjectLanguage);
                return defaultIncludesFolder;
            }

            var customIncludesFolder = baseContenDir + "\\";
            return customIncludesFolder;
        }

        /// <summary>
        /// Returns an empty string when no Database instance can be obtained for the assembly and
        /// connection id; otherwise it parses the database name from the connection URL.
        /// </summary>
        private string GetDatabaseName()
        {
            Database database = Utils.GetDatabaseInstance(this.assemblyPath, this.connectionId);
            if (database == null)
            {
                return string.Empty;
            }

            Telerik.OpenAccess.Config.Sql.ConnectionString connectionString = new Telerik.OpenAccess.Config.Sql.ConnectionString(database.ConnectionURL);
            return connectionString.Database;
        }
    }
}
