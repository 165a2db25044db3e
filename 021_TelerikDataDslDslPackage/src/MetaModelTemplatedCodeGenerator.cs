/*
 * Generates the code for a model file in the Visual Studio custom-tool pipeline by replacing the
 * model's text with a text template and passing it to the base templated generator. GenerateCode
 * first checks a static rename map and, right after a rename, returns the already generated file
 * unchanged. Otherwise it picks C# or Visual Basic from the project's CodeDom provider, loads the
 * model package and preprocesses the template. The template comes from the model's XML settings,
 * or from a default path under an install root that is cached in rootInstallPath. Base generation
 * then runs on a worker thread while the caller waits.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Use a custom code generator to generate persistent code at develoment time
    /// </summary>
    /// <remarks>
    /// You may directly inherit from TemplatedCodeGenerator if you want
    /// </remarks>
    [System.Runtime.InteropServices.Guid("047E6BCC-489E-447b-B373-D2EA16E70CAB")]
    public class MetaModelTemplatedCodeGenerator : TemplatedCodeGenerator
    {
        public const string CodeGenToolName = "MetaModelCodeGenerator";
        public const string DeployAndBuildActionName = "OpenAccessDeploy";
        private string rootInstallPath = string.Empty;
        /// <summary>
        /// Suffix recognised on generated files that were set aside. Both branches of
        /// GetCodeGenFilePathFromInputFile test for it.
        /// </summary>
        private static readonly string excludeExtension = ".exclude";
		/// <summary>
		/// Cached by the CodeProvider property after the first successful lookup.
		/// </summary>
		private CodeDomProvider codeDomProvider;
		/// <summary>
		/// Set only through SetFileExtension. While it is empty, GetDefaultExtension works out the
		/// extension from the CodeProvider instead.
		/// </summary>
		private string extension = string.Empty;
        /// <summary>
        /// Static, so renames recorded by AddNameOfItemToBeRenamed reach every generator instance.
        /// It maps a hierarchy item id to the input file name that item had before the rename.
        /// </summary>
        private static Dictionary<uint, string> oldInputNames = new Dictionary<uint, string>();
		/// <summary>
		/// The language flags are set in GenerateCode before anything reads them.
		/// GetDefaultTemplateFileName and WriteError use them to pick the template and the comment
		/// marker.
		/// </summary>
		private bool generateVB;
		private bool generateCS;

        protected override byte[] GenerateCode(string inputFileName, string inputFileContent)
        {
            try
            {
                // Right after a rename, the existing generated file is returned as-is, so it is
                // not regenerated. Any exception in this check is swallowed, and normal generation
                // follows.
                if (this.IsAfterItemRename(ProjectItem))
                {
                    string generatedCodeFile = this.GetCodeGenFilePathFromInputFile(inputFileName);
                    if (File.Exists(generatedCodeFile))
                    {
                        return GetBytesOfExistingFile(generatedCodeFile);
                    }
                }
            }
            catch
            {
            }

            // Matched by substring: "cs" selects C# and "vb" selects VB. Any other extension stops
            // generation with NotSupportedException.
            string fileExtenstion = this.CodeProvider.FileExtension.ToLower();

            if (fileExtenstion.Contains("cs"))
            {
                generateCS = true;
            }
            else if (fileExtenstion.Contains("vb"))
            {
                generateVB = true;
            }
            else
            {
                string exceptionMessage = "Unsupported project type. Unable to generate code for default extension " +
                                          this.GetDefaultExtension() + ". Telerik Data Access currently supports C# and Visual Basic.NET projects only.";
                throw new NotSupportedException(exceptionMessage);
            }

            try
            {
                // Sets the model extension
                Telerik.VS.Data.Design.PackageManager.LoadModelPackage(new Guid(Constants.EntityDiagramsPackageId));
            }
            catch (Exception ex)
            {
                Telerik.VS.Data.Design.Utils.ShowErrorDialog(ex.Message);
                // The flags are already set at this point, so the error bytes get the comment
                // marker of the project's language.
                return WriteError(ex.Message);
            }

            try
            {
                ProjectItem thisProjectItem = this.ProjectItem;

                if (thisProjectItem != null)
                {
                    // Base directory for resolving a relative custom template name. It is the open
                    // document's Path when one exists, otherwise the directory of the item's file.
                    string templatePath = string.Empty;

                    if (thisProjectItem.Document != null)
                    {
                        templatePath = thisProjectItem.Document.Path;
                    }
                    else
                    {
                        templatePath = Path.GetDirectoryName(thisProjectItem.get_FileNames(0));
                    }

                    inputFileContent = this.PreProccessTemplateContent(inputFileName, inputFileContent, templatePath);
                }
                else
                {
                    // Without a project item, no template is resolved and the base generator gets
                    // empty content.
                    inputFileContent = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // On failure the error goes to the error list, and generation still runs with
                // whatever inputFileContent holds by then.
                this.GeneratorErrorCallback(false, 0, ex.Message, 0, 0);
                this.ErrorList.BringToFront();
            }

            // Generating code takes long time and is not allowed
            // on the UI thread, as it must be acting as a STAThread of STA!
            GenerateCodeDelegate generateCode = CallBaseGenerateCode;
            // BeginInvoke runs the base generation on a thread-pool thread while this thread
            // blocks on the wait handle. EndInvoke returns its bytes, or rethrows any exception it
            // raised.
            IAsyncResult result = generateCode.BeginInvoke(inputFileName, inputFileContent, null, null);
            result.AsyncWaitHandle.WaitOne();
            return generateCode.EndInvoke(result);
        }

        /// <summary>
        /// The input content is replaced by the template's text only when a template file is found.
        /// Otherwise the model's own content is returned unchanged.
        /// </summary>
        protected string PreProccessTemplateContent(string inputFileName, string inputFileContent, string templatePath)
        {
            string tmpltName = string.Empty;

            tmpltName = this.UseCustomTemplateNameFromSettings(inputFileName);

            if (string.IsNullOrEmpty(tmpltName))
            {
                tmpltName = GetAbsoluteTemplatePathFromRegistry();
            }
            else if (!Path.IsPathRooted(tmpltName))
            {
                // A relative custom name is resolved against the project directory. For example,
                // "My.tt" with templatePath "C:\Proj" becomes "C:\Proj\My.tt".
                tmpltName = Path.Combine(templatePath, tmpltName);
            }

            if (!string.IsNullOrEmpty(tmpltName) && File.Exists(tmpltName))
            {
                var file = new StreamReader(tmpltName, Encoding.UTF8);
                inputFileContent = file.ReadToEnd();
                file.Close();

                char separator = Path.DirectorySeparatorChar; ;
                string sep = separator.ToString();
                string modelName = Path.GetFileName(inputFileName);
                string templatesRootPath = Path.GetDirectoryName(tmpltName);

                // Both directory values get a trailing separator, so the template can append file
                // names straight after the placeholder.
                if (!templatesRootPath.EndsWith(sep))
                {
                    templatesRootPath += sep;
                }

                string dslAssemblyPath = this.GetAbsoluteDslDirPath(inputFileName);

                if (!dslAssemblyPath.EndsWith(sep))
                {
                    dslAssemblyPath += sep;
                }

                // Placeholders are plain text replacements, and every occurrence of each one is
                // replaced.
                inputFileContent = inputFileContent
                    .Replace("$ModelFile$", modelName)
                    .Replace("$LanguageSpecificExtension$", this.GetDefaultExtension())
                    .Replace("$TemplatesRootPath$", templatesRootPath)
                    .Replace("$ProductVersion$", "2015.1.225.1")
                    .Replace("$DslAssemblyPath$", dslAssemblyPath);
            }

            return inputFileContent;
        }

        protected virtual string GetAbsoluteDslDirPath(string modelFilePath)
        {
            // Resolves to the cached or registry install root, followed by the DSL root directory.
            var rootPath = this.GetProductDirRoot(modelFilePath);
            var path = Path.Combine(rootPath, Telerik.VS.Data.Design.Utils.GetDslRootDirectory());
            return path;
        }

	    /// <summary>
        /// Debuggin purposes only, never used from explorer -- Codebase specific path!
        /// </summary>
        protected virtual string GetAbsoluteTemplatePathForDebugging(string rlinqItemPath)
        {
            // Resolves the default template from a source tree rather than from the registry
            // install location.
            string installPath = GetProductDirFromSourceStructure(rlinqItemPath);
            string relativeTemplatePath = GetRelativeTemplatePath("{0}\\CodeGenerationTemplates\\{1}");
            string templatePath = Path.Combine(installPath, relativeTemplatePath);
            return templatePath;
        }

        private string GetAbsoluteTemplatePathFromRegistry()
        {
            string installPath = GetProductDirFromRegistry();
            string relativeTemplatePath = GetRelativeTemplatePath("{0}\\CodeGenerationTemplates\\{1}");
            string templatePath = Path.Combine(installPath, relativeTemplatePath);
            return templatePath;
        }

        /// <summary>
        /// Returns an empty string when the file is zero-length, the stream is empty or the XML is
        /// malformed. It also returns empty when UseCustomTemplate is missing or not a parseable
        /// true, or when CustomTemplateFileName is missing or empty.
        /// </summary>
        private string UseCustomTemplateNameFromSettings(string rlinqFile)
        {
            var fileInfo = new FileInfo(rlinqFile);

            if (fileInfo.Exists && fileInfo.Length == 0)
            {
                return string.Empty;
            }

            using (var reader = new StreamReader(fileInfo.FullName))
            {
                if (reader.EndOfStream)
                {
                    return string.Empty;
                }

                var xml = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the model are not
                // fetched while loading.
                xml.XmlResolver = null;

                try
                {
                    xml.Load(reader);
                }
                catch (XmlException)
                {
                    return string.Empty;
                }

                // Takes the first ModelSettings element anywhere in the document. Both setting
                // elements are then searched for at any depth beneath it.
                XmlNode node = xml.SelectSingleNode("/descendant::ModelSettings");

                if (node != null)
                {
                    // has settigs
                    XmlNode tmpltNode = node.SelectSingleNode("descendant::CustomTemplateFileName");
                    XmlNode useCustomTemplate = node.SelectSingleNode("descendant::UseCustomTemplate");
                    bool isUseCustomTemplate = false;

                    if (useCustomTemplate != null && !string.IsNullOrEmpty(useCustomTemplate.InnerXml))
                    {
                        bool.TryParse(useCustomTemplate.InnerXml, out isUseCustomTemplate);
                    }

                    if (isUseCustomTemplate && tmpltNode != null && !string.IsNullOrEmpty(tmpltNode.InnerXml))
                    {
                        return tmpltNode.InnerXml;
                    }
                }
            }

            return string.Empty;
        }

        private string GetDefaultTemplateFileName()
        {
            // Stays empty if neither language flag is set, so the resulting path ends at the
            // templates folder.
            string result = string.Empty;

			if (this.generateCS)
            {
                result = "CSharp\\DefaultTemplateCS.tt";
            }
            else if (this.generateVB)
            {
                result = "VisualBasic\\DefaultTemplateVB.tt";
            }

            return result;
        }

        private string GetRelativeTemplatePath(string pathPattern)
        {
            string defaultTemplate = this.GetDefaultTemplateFileName();
            string dslRoot = Telerik.VS.Data.Design.Utils.GetDslRootDirectory();
            // With a DSL root of "Dsl" and C#, the pattern gives
            // "Dsl\CodeGenerationTemplates\CSharp\DefaultTemplateCS.tt".
            string templatePath = string.Format(pathPattern, new string[] { dslRoot, defaultTemplate });
            return templatePath;
        }

        private string GetProductDirRoot(string templatePath)
        {
            // rootInstallPath is shared by the registry and source-tree lookups. Whichever fills
            // it first decides the root for this instance.
            if (!string.IsNullOrEmpty(this.rootInstallPath))
            {
                return this.rootInstallPath;
            }

            string installDir = string.Empty;
            installDir = this.GetProductDirFromRegistry();
            return installDir;
        }

        private string GetProductDirFromRegistry()
        {
            if (string.IsNullOrEmpty(this.rootInstallPath))
            {
                this.rootInstallPath = Telerik.VS.Data.Design.Utils.GetProductInstallDirectoryFromRegistry();
            }

            return this.rootInstallPath;
        }

        private string GetProductDirFromSourceStructure(string rlinqItemPath)
        {
            if (string.IsNullOrEmpty(this.rootInstallPath))
            {
                // For example, "C:\Code\Source\Testing\App\Model.rlinq" cuts after "Source\" and
                // gives "C:\Code\Source\Build\Product\". The match is case-sensitive.
                string path1 = "Source\\";
                int ind = rlinqItemPath.IndexOf(path1);
                string path = string.Empty;

                if (ind > -1)
                {
                    path = rlinqItemPath.Substring(0, ind + path1.Length);
                    this.rootInstallPath = Path.Combine(path, "Build\\Product\\");
                }
                else
                {
                    var message = "Template root directory not found. The debugged solutions/projects must reside somewhere under the Source\\ root of your codebase (when using experimental hive for debugging), preferably under the Testing\\ root.";
                    throw new IndexOutOfRangeException(message);
                }
            }

            return this.rootInstallPath;
        }

        private byte[] CallBaseGenerateCode(string inputFileName, string inputFileContent)
        {
            return base.GenerateCode(inputFileName, inputFileContent);
        }

		/// <summary>
		/// Example: "Model.rlinq.exclude" gives "Model.cs". "Model.rlinq.1.exclude" drops the
		/// numeric ".1" and also gives "Model.cs". For a plain "Model.rlinq", "Model.cs.exclude" is
		/// returned when "Model.cs" is absent and that file exists.
		/// </summary>
		private string GetCodeGenFilePathFromInputFile(string inputFileName)
		{
			var defaultExt = this.GetDefaultExtension();
			int numericSuffix;
			if (Path.GetExtension(inputFileName).Equals(excludeExtension, StringComparison.CurrentCultureIgnoreCase))
			{
				string oldPath = inputFileName.Substring(0, inputFileName.LastIndexOf(excludeExtension, StringComparison.CurrentCultureIgnoreCase));
				string ext = Path.GetExtension(oldPath);
				if (!string.IsNullOrEmpty(ext) && int.TryParse(ext.Substring(1), NumberStyles.Any, CultureInfo.CurrentCulture, out numericSuffix))
				{
					// Cuts the numeric extension so the language extension replaces the model
					// extension rather than the number.
					oldPath = inputFileName.Substring(0, oldPath.LastIndexOf(ext, StringComparison.CurrentCultureIgnoreCase));
				}

				return Path.ChangeExtension(oldPath, defaultExt);
			}

			string newPath = Path.ChangeExtension(inputFileName, defaultExt);
			if (!File.Exists(newPath))
			{
				string oldPath = newPath + excludeExtension;
				if (File.Exists(oldPath))
				{
					return oldPath;
				}
			}
			return newPath;
		}

		/// <summary>
		/// Returns the file extension for the language of the inclosing project.
		/// </summary>
		public override string GetDefaultExtension()
		{
			// The provider-derived value is computed on each call and not stored. Its dot is
			// normalised, so "cs" and ".cs" both yield ".cs".
			if (string.IsNullOrEmpty(this.extension))
			{
				string extension = string.Empty;
				if (this.CodeProvider != null)
				{
					extension = this.CodeProvider.FileExtension;
					if (extension != null && extension.Length > 0)
					{
						extension = "." + extension.TrimStart(".".ToCharArray());
					}
				}
				return extension;
			}
			else
			{
				return this.extension;
			}
		}

        /// <summary>
        /// Sets the file extension for the custom code generator.
        /// </summary>
        public void SetFileExtension(string extension)
        {
            // Empty strings are rejected as well as null. A value given here is returned verbatim,
            // without adding a dot.
            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentNullException("extension");
            }

            this.extension = extension;
        }

		public static void AddNameOfItemToBeRenamed(uint itemId, string oldInputName)
		{
			// Dictionary.Add throws ArgumentException if the item id is already recorded and has
			// not yet been removed by IsAfterItemRename.
			oldInputNames.Add(itemId, oldInputName);
		}

		bool IsAfterItemRename(EnvDTE.ProjectItem projectItem)
		{
			var hierarchy = this.GetService(typeof(IVsHierarchy)) as IVsHierarchy;
			if (hierarchy != null)
			{
				string oldInputName;
				var itemId = Telerik.VS.Data.Design.Utils.GetProjectItemId(hierarchy, projectItem);
				if (oldInputNames.TryGetValue(itemId, out oldInputName))
				{
					// The entry is removed only when the current name differs from the recorded
					// one. So just the first generation after a rename takes the shortcut, and an
					// unchanged name keeps its entry.
					var currentInputName = projectItem.get_FileNames(1);
					if (!string.IsNullOrEmpty(currentInputName) && !currentInputName.Equals(oldInputName))
					{
                        oldInputNames.Remove(itemId);
						return true;
					}
				}
			}
			return false;
		}

		static byte[] GetBytesOfExistingFile(string generatedCodeFile)
		{
			// An empty array is returned for a zero-length file or any read error. A non-empty
			// file is read with a single Read call.
			var result = new byte[0];
			try
			{
				using (var fStream = File.OpenRead(generatedCodeFile))
				{
					if (fStream != null && fStream.Length != 0)
					{
						result = new byte[fStream.Length];
						fStream.Read(result, 0, result.Length);
					}

					return result;
				}
			}
			catch
			{
			}
			return result;
		}
        
        /// <summary>Returns an array of bytes, consisting of the content of the errorMessage.</summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>An array of bytes, consisting of the content of the errorMessage.</returns>
        private byte[] WriteError(string errorMessage)
        {
            string finalErrorMessage = errorMessage;
            
            if (this.generateVB)
            {
                // The message becomes a one-line comment in the target language, so "Load failed"
                // becomes "// Load failed" for C#. With neither flag set, it is left bare.
                finalErrorMessage = "' " + finalErrorMessage;
            }
			else if (this.generateCS)
			{
				finalErrorMessage = "// " + finalErrorMessage;
			}

			return UTF8Encoding.UTF8.GetBytes(finalErrorMessage);
		}

		protected Project Project
		{
			get
			{
				// Throws NullReferenceException when no ProjectItem service is available.
				return this.ProjectItem.ContainingProject;
			}
		}

		protected ProjectItem ProjectItem
		{
			get
			{
				// Fetched from the service provider on every access, so it is null whenever that
				// service is not offered.
				var project = this.GetService(typeof(ProjectItem)) as ProjectItem;
				return project;
			}
		}

		protected CodeDomProvider CodeProvider
		{
			get
			{
				if (this.codeDomProvider == null)
				{
					try
					{
						var codeDomProvider = this.GetService(typeof(Microsoft.VisualStudio.Designer.Interfaces.IVSMDCodeDomProvider)) as
							Microsoft.VisualStudio.Designer.Interfaces.IVSMDCodeDomProvider;
						if (codeDomProvider == null)
						{
							// A missing service is not cached, so a later access tries the lookup
							// again.
							return null;
						}

						this.codeDomProvider = codeDomProvider.CodeDomProvider as CodeDomProvider;
					}
					catch (Exception)
					{
						this.codeDomProvider = null;
					}
				}
				return this.codeDomProvider;
			}
		}

        /// <summary>
        /// Mirrors the base GenerateCode signature, so BeginInvoke and EndInvoke can run it
        /// asynchronously.
        /// </summary>
        private delegate byte[] GenerateCodeDelegate(string inputFileName, string inputFileContent);
	}
}
