/*
 * Generates fluent-mapping code for a new item instead of filling a model designer. After the base
 * wizard's RunFinished has updated the configuration, OnNewItemCreated builds default mappings
 * into the metadata container and runs a T4 text template over it. The template comes either from
 * the user's custom template path or from a language-specific file under the DSL directory. Before
 * processing, its $…$ placeholders are replaced with local paths, the product version and the DSL
 * assembly reference. The container, settings, project name and new file path reach the template
 * through the templating host's session.
 */
using System;
using System.IO;
using System.Reflection;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;
using Microsoft.VisualStudio.TextTemplating;
using System.CodeDom.Compiler;
using TeldaTor.Relational;

namespace Telerik.VS.Data.Design
{
    public class FluentModelItemWizard : ModelItemWizard
    {
        static FluentModelItemWizard()
        {
            // Writes into the static field that every wizard class shares; trace messages print
            // whatever name it holds at the time.
            TemplateItemWizardBase.WizardTypeName = "FluentModelItemWizard";
        }

        /// <summary>
        /// An empty extension makes RunStarted pick '.cs' or '.vb' from the project language. The
        /// item name is then checked against, and the new item recognised by, the code file
        /// extension. For example, 'Model.cs' in a C# project gives the context name 'Model'.
        /// </summary>
        public FluentModelItemWizard()
        {
            this.ModelExtension = string.Empty;
            this.ShowOverwriteFilesOption = true;
        }

        /// <summary>
        /// Replaces the domain wizard settings with the title 'Fluent', no stored procedures or
        /// functions, and the one-time fluent flag. ShowAddNewItemWizard hands these to the editor
        /// service's wizard.
        /// </summary>
        protected override WizardSettings CreateWizardSettings()
        {
            return new WizardSettings
            {
                WizardTitle = "Fluent",
                ShowOverwriteFilesOption = true,
                ShowProceduresAndFunctions = false,
                IsOneTimeFluentModel = true
            };
        }       

        protected override void OnNewItemCreated()
        {            
            // RootNamespace must be set before ProcessDefaultMapping, because the mapping context
            // copies it when it is built. GetRootNamespace makes it non-empty only for VB
            // projects.
            metadataContainer.RootNamespace = GetRootNamespace();
            ProcessDefaultMapping();

            var templatingHost = new Telerik.OpenAccess.CodeGeneration.TextTemplatingHost(ServiceLocator.ServiceProvider); 
            // The session must exist before the entries below are stored under these keys for the
            // template to read.
            templatingHost.CreateSession();
            templatingHost.Session["metaModel"] = this.metadataContainer;
            templatingHost.Session["modelSettings"] = this.modelSettings;
            templatingHost.Session["projectName"] = this.activeSolutionProject.Name;
            // Index 0 is the full path of the newly added file.
            templatingHost.Session["newItemFullName"] = this.newItem.get_FileNames(0);

            try
            {
                // Patching comes first so the engine sees real paths and values instead of $…$
                // placeholders.
                string templateContent = this.GetPatchedTemplate();                
                Microsoft.VisualStudio.TextTemplating.Engine engine = new Engine();
                string result = engine.ProcessTemplate(templateContent, templatingHost);
            }
            catch(Exception ex)
            {
                Telerik.OpenAccess.Common.UI.ErrorHelper.ShowErrorMessage(
                    Telerik.OpenAccess.Common.UI.ErrorHelper.GetInnerExceptionMessage(ex));
                // After the message is shown, the exception is rethrown. RunFinished catches it
                // and only traces it, so the project save and the automation-property check that
                // follow OnNewItemCreated are skipped.
                throw;
            }
        }

        /// <summary>
        /// The empty body leaves a custom template path as the user entered it. GetTemplateFullPath
        /// and GetIncludesDirectory, run later from OnNewItemCreated, read CustomTemplateFileName
        /// directly and would otherwise get a path relative to the item file.
        /// </summary>
        protected override void ChangeTemplatePathToRelative(CodeGenerationSettings settings, string itemFileName)
        {
            
        }

        private void ProcessDefaultMapping()
        {
            //// process default mapping

            var backend = this.modelSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
            // An unrecognised backend string falls back to Backend.NONE. The type is stored on the
            // container even when no mapper exists.
            Backend backendType = EnumerationHelper.GetEnumValue(backend, Backend.NONE);
            this.metadataContainer.BackendType = backendType;
            IDefaultSchemaMapper mapper = MappingHandler.GetDefaultSchemaMapper(backendType);
            // A backend without a schema mapper gets no default mapping.
            if (mapper == null)
            {
                return;
            }
            // The context bundles the container, the naming rules, both namespaces, the
            // schema-as-namespace option and the backend's type resolver. Map() then runs the
            // worker's default mapper over that context.
            ITypeResolver typeResolver = mapper.GetTypeResolver(this.metadataContainer); 
            INamingStrategy strategy = new DefaultNamingStrategy(this.modelSettings.NamingSettings);
            MetaWorkerContext context = new MetaWorkerContext(this.metadataContainer,
                strategy, metadataContainer.DefaultNamespace, metadataContainer.RootNamespace,
                modelSettings.UseSchemaAsNamespace, typeResolver);

            MetadataWorker worker = new MetadataWorker(context);
            worker.Context.DefaultMapper.Map();
        }

        public string GetPatchedTemplate()
        {
            string templateContent = GetTemplateContent();
            string dslAssemblyDirPath = Utils.GetAbsoluteDslDirPath();
            // Guarantees exactly one trailing separator so names can be appended directly: '…\Dsl'
            // becomes '…\Dsl\', while '…\Dsl\' is left as it is.
            if(!dslAssemblyDirPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dslAssemblyDirPath += Path.DirectorySeparatorChar;
            }
            string includesPath = GetIncludesDirectory();
            // Must receive the path with the separator already added, because it is combined with
            // the assembly file name.
            string dslAssemblyName = GetDslAssemblyName(dslAssemblyDirPath);

            // Each placeholder is replaced wherever it appears. $ProductVersion$ takes the version
            // of the assembly that defines MetadataContainer.
            templateContent = templateContent.Replace("$TemplatesRootPath$", includesPath)
                .Replace("$ProductVersion$", typeof(MetadataContainer).Assembly.GetName().Version.ToString())
                .Replace("$DslAssemblyPath$", dslAssemblyDirPath)
                .Replace("$DslAssemblyName$", dslAssemblyName);
            return templateContent;
        }

        private string GetDslAssemblyName(string dslDirPath)
        {
            Assembly dslAssembly = typeof (Telerik.Data.Dsl.DslBridge).Assembly;
            string assemblyFileName = dslAssembly.GetName().Name;
            // Assemblies built for a v2 runtime are referenced by their full display name. Any
            // other runtime gets the absolute file path '<dir><name>.dll' under the DSL directory.
            if(dslAssembly.ImageRuntimeVersion.StartsWith("v2"))
            {
                return dslAssembly.FullName;
            }
            assemblyFileName += ".dll";
            return Path.Combine(dslDirPath, assemblyFileName);

        }

        public string GetTemplateContent()
        {
            string templateFullPath = GetTemplateFullPath();
            // A missing file stops generation with a message that includes the path;
            // OnNewItemCreated shows it to the user before rethrowing.
            if (!File.Exists(templateFullPath))
            {                
                throw new Exception(string.Format("The template for fluent API code generation does not exist at the following location: {0}.",templateFullPath));
            }
            return File.ReadAllText(templateFullPath);            
        }

        public string GetTemplateFullPath()
        {
            // A non-empty custom template file name overrides the built-in template. modelSettings
            // stays null until RunStarted creates it, and in that case the built-in path is used.
            if (this.modelSettings != null)
            {
                string customTemplatePath = this.modelSettings.CodeGenerationSettings.CustomTemplateFileName;
                if (!string.IsNullOrEmpty(customTemplatePath))
                    return customTemplatePath;
            }

            string dslDirPath = Utils.GetAbsoluteDslDirPath();
            string templateRelativePath = GetTemplateRelativePath();
            string templateFullPath = Path.Combine(dslDirPath, templateRelativePath);
            return templateFullPath;
        }

        /// <summary>
        /// With a custom template, includes are looked up in that template's directory plus a
        /// trailing separator; otherwise in the language-specific includes directory.
        /// </summary>
        private string GetIncludesDirectory()
        {
            if (this.modelSettings != null)
            {
                string customTemplatePath = this.modelSettings.CodeGenerationSettings.CustomTemplateFileName;
                if (!string.IsNullOrEmpty(customTemplatePath))
                    return Path.GetDirectoryName(customTemplatePath) + Path.DirectorySeparatorChar;                    
            }

            return Utils.GetIncludesDirectory(this.projectLanguage);
        }

        private string GetTemplateRelativePath()
        {
            // Only C# and VB projects have a built-in template. Any other language throws, which
            // ends OnNewItemCreated through its catch.
            if (this.projectLanguage == EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp)
            {
                return "CodeGenerationTemplates\\FluentMapping\\CSharp\\FluentModel.tt";
            }
            if (this.projectLanguage == EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB)
            {
                return "CodeGenerationTemplates\\FluentMapping\\VisualBasic\\FluentModel.tt";
            }
            throw new InvalidOperationException("Unknown project language.");
        }
    }
}
