using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.TextTemplating;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.VS.Data.Design.CommonHelpers;
using System.Diagnostics;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Defines the CodeGeneration context for the required template (.tt) 
    /// </summary>
    public class TemplateContext
    {
        string newItemFullPath;

        /// <summary>
        /// New item full path being added to the project from Add > New Item.
        /// The generated file with this path will be excluded (will not be overwritten)
        /// </summary>
        public string NewItemFullPath
        {
            get { return newItemFullPath; }
            set { newItemFullPath = value; }
        }

        private Block currentBlock;
        private ITextTemplatingEngineHost host;
        private StringBuilder template;
        private List<Block> files = new List<Block>();  
        private Block footer = new Block();
        private Block header = new Block();
        /// <summary>
        /// This holds paths relative to OutputPath, and project sync consumes it.
        /// </summary>
        protected List<string> FileNames = new List<string>();
        protected string OutputPath = String.Empty;
        protected CodeGenerationSettings CodeGenerationSettings;

        internal TemplateContext(ITextTemplatingEngineHost host, StringBuilder template, CodeGenerationSettings settings)
        {
            this.CodeGenerationSettings = settings;
            this.host = host;
            this.template = template;
        }

        /// <summary>
        /// Starts a new file block for container or POCO classes
        /// </summary>
        /// <param name="name">Name of the file</param>
        /// <param name="namespace">Namespace in which to create the file in</param>
        public void StartNewFileBlock(string name, string @namespace)
        {
            StartNewFileBlock(name, @namespace, string.Empty);            
        }
        
        /// <summary>
        /// Starts a new file block for container or POCO classes
        /// </summary>
        /// <param name="name">Name of the file</param>
        /// <param name="namespace">Namespace in which to create the file in</param>
        /// <param name="filename">Specific file name to be used if applicable</param>
        public void StartNewFileBlock(string name, string @namespace, string filename)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            
            CurrentBlock = new Block { Name = name, Namespace = @namespace, FileName = filename };
        }

        /// <summary>
        /// Starts a block for generic container that only specific settings are true
        /// </summary>
        public void StartFooter()
        {
            // The same footer object is reused, so starting it again restarts it and only the last
            // footer span counts.
            CurrentBlock = footer;
        }

        /// <summary>
        /// Starts a block for generic container file
        /// </summary>
        public void StartHeader()
        {
            // The same header object is reused, so starting it again restarts it and only the last
            // header span counts.
            CurrentBlock = header;
        }

        /// <summary>
        /// Ends the current block
        /// </summary>
        public void EndBlock()
        {
            if (CurrentBlock == null)
                return;
            // The length runs to the current end of the template. Any text written after the block
            // should have ended is therefore counted in it.
            CurrentBlock.Length = template.Length - CurrentBlock.Start;
            // Header and footer are added to every file during the split, so they are not file
            // blocks themselves.
            if (CurrentBlock != header && CurrentBlock != footer)
                files.Add(CurrentBlock);
            // This assigns the field and not the property. The property setter calls EndBlock
            // whenever a block is open, so going through it here would close the same block twice.
            currentBlock = null;
        }

        /// <summary>
        /// Process the foot and header blocks writing all file blocks,
        /// synchronize items in the project according to project settings
        /// </summary>
        /// <param name="split">Indicated whether classes will be split per file or not</param>
        /// <param name="outputPath">Output path where to save the files</param>
        public virtual void Process(bool split, string outputPath)
        {
            Process(split, outputPath, true);
        }

        /// <summary>
        /// Process the foot and header blocks writing all file blocks,
        /// synchronize items in the project according to project settings
        /// </summary>
        /// <param name="split">Indicated whether classes will be split per file or not</param>
        /// <param name="outputPath">Output path where to save the files</param>
        /// <param name="overwrite">Indicates whether generation will overwrite classes if already existing</param>
        public virtual void Process(bool split, string outputPath, bool overwrite)
        {
            OutputPath = outputPath;

            string newItemFileName = String.Empty, newItemProjectFolderPath = String.Empty;
            if (!String.IsNullOrEmpty(NewItemFullPath))
            {
                newItemFileName = Path.GetFileName(NewItemFullPath);
                newItemProjectFolderPath = Path.GetDirectoryName(NewItemFullPath);
            }

            if (split)
            {
                // This closes the last open block so that its length is counted before the split.
                EndBlock();
                String header = template.ToString(this.header.Start, this.header.Length);
                String footer = template.ToString(this.footer.Start, this.footer.Length);
                // Blocks are removed from the template by their Start and Length offsets, so the
                // last block has to be removed first to keep earlier offsets valid. For example,
                // with blocks at 10..30 and 40..60, removing the first block would shift the
                // second block to 20..40.
                files.Reverse();
                foreach (Block block in files)
                {
                    // This holds the full file content, made of header, block text and footer.
                    String fileName = header + template.ToString(block.Start, block.Length) + footer;

                    string createdFileName = null;
                    // check if we are updating a previously generated file
                    if (!string.IsNullOrEmpty(block.FileName) && string.Equals(block.FileName, newItemFileName))
                    {
                        createdFileName = CreateFile(newItemProjectFolderPath, block.FileName, fileName, overwrite);
                    }
                    else
                    {
                        if (CodeGenerationSettings.OutputMode == OutputFileMode.ProjectRoot)
                        {
                            createdFileName = CreateFile(outputPath, block.Name, fileName, overwrite);
                        }
                        else if (CodeGenerationSettings.OutputMode == OutputFileMode.Namespaced)
                        {
                            // if nested namespace generate a folder structure to flatten hierarchy
                            if (DefaultProjectNamespace != block.Namespace && !string.IsNullOrEmpty(DefaultProjectNamespace))
                            {
                                string fileFullName = System.IO.Path.Combine(block.Namespace, block.Name);
                                createdFileName = CreateFile(outputPath, fileFullName, fileName, overwrite);
                            }
                            else
                            {
                                createdFileName = CreateFile(outputPath, block.Name, fileName, overwrite);
                            }
                        }
                        else
                        {
                            createdFileName = CreateFile(outputPath, block.Name, fileName, overwrite);
                        }
                    }

                    // The name recorded here is the one CreateFile actually wrote, so a numbered
                    // variant is recorded when overwrite is false.
                    FileNames.Add(createdFileName);
                    // remove block
                    template.Remove(block.Start, block.Length);
                }
            }
            if (!String.IsNullOrEmpty(NewItemFullPath))
            {
                var innerCreated = false;
                // generate file that was clicked from Add > New item
                if (!File.Exists(NewItemFullPath))
                {
                    CreateFile(newItemProjectFolderPath, newItemFileName, template.ToString(), overwrite);
                    innerCreated = true;
                }
                // FileNames holds paths relative to the output path, so a bare file name only
                // matches entries that were written without a folder part.
                if (!FileNames.Contains(newItemFileName))
                {
                    if (!innerCreated)
                    {
                        CreateFile(newItemProjectFolderPath, newItemFileName, template.ToString(), overwrite);    
                    }
                    // The entry is made relative to OutputPath because sync later combines every
                    // entry with OutputPath.
                    var relativePath = PathHelper.RelativePathTo(OutputPath, NewItemFullPath);
                    FileNames.Add(relativePath);
                }
            }
        }

        /// <summary>
        /// Resolve default output path
        /// </summary>
        public virtual void GetOutputPath(bool split)
        {
            // This behaves like Process(bool) and writes beside the template file.
            Process(split, Path.GetDirectoryName(host.TemplateFile));
        }

        /// <summary>
        /// Process the foot and header blocks writing all file blocks
        /// </summary>
        /// <param name="split">Indicated whether classes will be split per file or not</param>
        public virtual void Process(bool split)
        {
            Process(split, Path.GetDirectoryName(host.TemplateFile));
        }

        /// <summary>
        /// Creates file on the defined output path
        /// </summary>
        /// <param name="outputPath">File output location base path</param>
        /// <param name="fileName">File name relative to base output path</param>
        /// <param name="content">File content</param>
        /// <param name="overwrite">Defines whether existing file should be overwritten</param>
        protected virtual string CreateFile(String outputPath, String fileName, String content, bool overwrite)
        {      
            String fullFilePathName = Path.Combine(outputPath, fileName);

            // Unchanged content leaves the file untouched, so no checkout, no attribute change and
            // no renaming happens. The returned name is then the original one even when overwrite
            // is false.
            if (RequiresWriteToFile(fullFilePathName, content))
            {
                if (!overwrite)
                {
                    // we need to get an available name that does not overwrite existing classes
                    var fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
                    var extName = Path.GetExtension(fileName);
                    var currentFileName = fileName;
                    var fullTestFilePathName = Path.Combine(outputPath, currentFileName);

                    var nameIndex = 1;
                    // A file under 4 bytes counts as an empty placeholder that may be reused.
                    // Larger files are skipped by numbering the name: "Car.cs", then "Car1.cs",
                    // "Car2.cs" and so on, until a missing or near-empty name is found.
                    while (File.Exists(fullTestFilePathName) && new FileInfo(fullTestFilePathName).Length >= 4)
                    {
                        // some constraints of created classes that are not overriden are applied. Therefore, we need to verify them!
                        // use classes that do not have content to be overwriten effectively (only the file attribute is intereseting from the previously check)
                        currentFileName = fileNameWithoutExt + nameIndex + extName;
                        fullTestFilePathName = Path.Combine(outputPath, currentFileName);
                        nameIndex++;
                    }

                    fileName = currentFileName;
                    fullFilePathName = Path.Combine(outputPath, fileName);
                }
                // A file that exists is made writable first so the write does not fail.
                if (File.Exists(fullFilePathName))
                {
                    MakeFileWritable(fullFilePathName);
                }
                // Namespaced output can name a subfolder that does not exist yet, so it is created
                // here.
                var directory = Path.GetDirectoryName(fullFilePathName);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                File.WriteAllText(fullFilePathName, content);
            }
            // The returned name is relative to outputPath and may be a numbered variant. Callers
            // record it so project sync sees the name actually written.
            return fileName;
        }

        /// <summary>
        /// Make a file writable in source control when necessary
        /// </summary>
        /// <param name="fileName">Absolute file path of file that will be accessed on the filesystem</param>
        protected virtual void MakeFileWritable(String fileName)
        {
            FileAttributes attributes = System.IO.File.GetAttributes(fileName);
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                attributes &= (~FileAttributes.ReadOnly);
                System.IO.File.SetAttributes(fileName, attributes);
            }
        }

        /// <summary>
        /// Retrieves the value of the "CustomToolNamespace" property of the ProjectItem
        /// with the provided filename;
        /// </summary>
        /// <remarks>
        /// Can return null when the file with the specified name cannot be found in the project,
        /// because the project property is retrieved by finding the project item for the specified filename.
        /// </remarks>
        /// <param name="fileName">The file name of the file in the project.</param>
        /// <returns>The file's CustomToolNamespace value; or null.</returns>
        public virtual string GetCustomToolNamespace(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Compares contents and filename to avoid writing when not necessary.
        /// </summary>
        /// <param name="fileName">File name on disk</param>
        /// <param name="newContent">Expected contents of the file</param>
        /// <returns>True if write to file is required</returns>
        protected bool RequiresWriteToFile(String fileName, String newContent)
        {
            // A missing file always needs writing. Otherwise the whole text is compared, and any
            // difference triggers a write.
            if (!File.Exists(fileName))
            {
                return true;
            }
            return File.Exists(fileName) && (File.ReadAllText(fileName) != newContent);
        }

        /// <summary>
        /// Verifies if OutputPath is set out of RLinq file location or in child directories. 
        /// </summary>
        /// <param name="rlinqFilePath">Rinq file path</param>
        /// <returns></returns>
        public virtual string GetSafeCodeGenPath(string rlinqFilePath)
        {
            var outputDir = CodeGenerationSettings.OutputPath;
            if (string.IsNullOrEmpty(outputDir))
            {
                // rlinq file dictory path sets the path
                outputDir = rlinqFilePath;
            }
            else
            {
                // A relative output path is taken as a child of the template folder, while a
                // rooted path is used as-is.
                if (!Path.IsPathRooted(outputDir))
                {
                    // set as child path from RLinq file
                    outputDir = Path.Combine(rlinqFilePath, outputDir);
                }
            }

            // The trailing backslash makes DirectoryInfo treat the value as a folder and keep it
            // ending with a separator. For example, "C:\p\Model" with "..\Gen" resolves to
            // "C:\p\Gen\".
            if (!outputDir.EndsWith("\\"))
            {
                outputDir += "\\";
            }
            var dinfo = new DirectoryInfo(outputDir);

            return dinfo.FullName;
        }

        /// <summary>
        /// Custom tool namespace defined in the project for the .rlinq file or wherever the files are being generated
        /// </summary>
        public virtual string DefaultProjectNamespace
        {
            get { return null; }
        }

        /// <summary>
        /// Current block being processed for generation
        /// </summary>
        private Block CurrentBlock
        {
            get { return currentBlock; }
            // Opening any block first closes the open one, so blocks never overlap. Each block
            // starts at the current end of the template, which means blocks only work if the
            // template appends their text after they start.
            set
            {
                if (CurrentBlock != null)
                    EndBlock();
                if (value != null)
                    value.Start = template.Length;
                currentBlock = value;
            }
        }

        #region Nested type: Block

        /// <summary>
        /// Start and Length are character offsets into the shared template builder.
        /// </summary>
        private class Block
        {
            public String Name = String.Empty;
            public String Namespace = String.Empty;
            public String FileName = String.Empty;
            public int Start, Length;
        }

        #endregion
    }

    /// <summary>
    /// Helper to generate code with the provided host service interface
    /// </summary>
    public class ServiceProviderTemplateContext : TemplateContext
    {
        protected EnvDTE.DTE dte;
        protected Action<string> checkOutAction;
        protected Action<IEnumerable<string>> projectSyncAction;
        private EnvDTE.ProjectItem templateProjectItem;
        private string reservedFilePrefix;

        internal ServiceProviderTemplateContext(ITextTemplatingEngineHost host, StringBuilder template, CodeGenerationSettings settings)
            : this(host as IServiceProvider, host, template, settings)
        {
        }

        internal ServiceProviderTemplateContext(IServiceProvider serviceProvider, ITextTemplatingEngineHost host, StringBuilder template, CodeGenerationSettings settings)
            : base(host, template, settings)
        {
            reservedFilePrefix = String.Empty;

            // get base data
            var hostProvider = serviceProvider;
            if (hostProvider == null)
                throw new ArgumentNullException("Could not obtain IServiceProvider");

            dte = (EnvDTE.DTE)hostProvider.GetService(typeof(EnvDTE.DTE));
            if (dte == null)
                throw new ArgumentNullException("Could not obtain DTE from host");

            templateProjectItem = dte.Solution.FindProjectItem(host.TemplateFile);
            if (templateProjectItem != null)
            {
                // For example, "Model.rlinq" gives "Model.". The prefix stays empty when the
                // template is not found in the solution.
                this.reservedFilePrefix = Path.GetFileNameWithoutExtension(templateProjectItem.FileNames[0]) + ".";
            }

            // These delegates are run through BeginInvoke and EndInvoke, so the caller always
            // waits for them to finish.
            this.checkOutAction = (fileName) => dte.SourceControl.CheckOutItem(fileName);
            this.projectSyncAction = (keepFileNames) => ProjectSynchronization(templateProjectItem, keepFileNames);
        }

        public override string DefaultProjectNamespace
        {
            get
            {
                return GetProjectNamespace(templateProjectItem.ContainingProject);
            }
        }

        public static string GetProjectNamespace(EnvDTE.Project project)
        {
            // This falls back to RootNamespace when DefaultNamespace is empty.
            var projectNamespace = project.Properties.Item("DefaultNamespace").Value.ToString();
            if (string.IsNullOrEmpty(projectNamespace))
                projectNamespace = project.Properties.Item("RootNamespace").Value.ToString();

            return projectNamespace;
        }

        /// <summary>
        /// Retrieves the value of the "CustomToolNamespace" property of the ProjectItem
        /// with the provided filename;
        /// </summary>
        /// <remarks>
        /// Can return null when the file with the specified name cannot be found in the project,
        /// because the project property is retrieved by finding the project item for the specified filename.
        /// </remarks>
        /// <param name="fileName">The file name of the file in the project.</param>
        /// <returns>The file's CustomToolNamespace value; or null.</returns>
        public override string GetCustomToolNamespace(string fileName)
        {
            var fileItem = dte.Solution.FindProjectItem(fileName);
            if (fileItem == null)
                return string.Empty;

            var customToolNamespaceProp = fileItem.Properties.Item("CustomToolNamespace");
            if (customToolNamespaceProp == null)
                return string.Empty;

            return customToolNamespaceProp.Value.ToString();
        }

        /// <summary>
        /// Process the foot and header blocks writing all file blocks,
        /// synchronize items in the project according to project settings
        /// </summary>
        public override void Process(bool split, string outputPath, bool overwrite)
        {
            base.Process(split, outputPath, overwrite);
            // Sync runs after every file is written so FileNames is complete. EndInvoke blocks
            // until the sync finishes and rethrows any exception it raised.
            this.projectSyncAction.EndInvoke(this.projectSyncAction.BeginInvoke(this.FileNames, null, null));
        }

        /// <summary>
        /// Retrives template's container project or project defined by user in the container project property.
        /// Container project is project containing the rlinq file
        /// </summary>
        /// <param name="templateProjectItem">Rlinq or Rlinq_generated item</param>
        /// <returns>Project that contains rlinq file. If not defined will return the default project.</returns>
        private EnvDTE.Project ResolveProjectContext(EnvDTE.ProjectItem templateProjectItem)
        {
            EnvDTE.Project project = null;
            // resolve project context
            project = DteHelper2.FindProjectByName(dte, this.CodeGenerationSettings.OutputProjectName);
            if (templateProjectItem != null && project == null)
            {
                project = templateProjectItem.ContainingProject;
            }
            return project;
        }

        /// <summary>
        /// Synchronizes items in the project (custom tool or dependent items)
        /// </summary>
        /// <param name="templateProjectItem">Rlinq or Rlinq_generated item</param>
        /// <param name="keepFileNames">Final file names to add to project</param>
        private void ProjectSynchronization(EnvDTE.ProjectItem templateProjectItem, IEnumerable<string> keepFileNames)
        {
            if (templateProjectItem == null || templateProjectItem.ProjectItems == null)
                return;

            // resolve project context
            var containerProjectFolder = string.Empty;
            var fileName = string.Empty;
            if (templateProjectItem.Document != null)
            {
                fileName = templateProjectItem.Document.Path;
            }
            else
            {
                fileName = templateProjectItem.FileNames[0];
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                containerProjectFolder = System.IO.Path.GetDirectoryName(fileName);
            }

            var project = ResolveProjectContext(templateProjectItem);

            var shouldSynchronizeProjectCustomToolItems = false;
            // OutputPath may or may not end with a separator, so "." is appended and GetDirectoryName
            // returns the folder itself: "C:\p\Model\" and "C:\p\Model" both give "C:\p\Model".
            // Dependent items are only synchronized when output goes to the template's own folder.
            if (containerProjectFolder == System.IO.Path.GetDirectoryName(System.IO.Path.Combine(this.OutputPath, ".")))
            {
                shouldSynchronizeProjectCustomToolItems = true;
            }

            // Unknown modes are handled like ProjectRoot. OutputProjectRoot only ever touches the
            // template's dependent items.
            switch (this.CodeGenerationSettings.OutputMode)
            {
                case OutputFileMode.ProjectRoot:
                default:
                    {
                        if (!string.IsNullOrEmpty(this.CodeGenerationSettings.OutputProjectFolder))
                        {
                            SynchronizeFolderItems(project.ProjectItems, keepFileNames);
                        }
                        else if (shouldSynchronizeProjectCustomToolItems)
                        {
                            this.SynchronizeDependentItems(templateProjectItem, keepFileNames);
                        }
                    }
                    break;
                case OutputFileMode.OutputProjectRoot:
                    {
                        if (shouldSynchronizeProjectCustomToolItems)
                        {
                            this.SynchronizeDependentItems(templateProjectItem, keepFileNames);
                        }
                    }
                    break;
                case OutputFileMode.Namespaced:
                    {
                        if (project != null)
                        {
                            SynchronizeFolderItems(project.ProjectItems, keepFileNames);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Synchronizes provided project items with current project file items.
        /// Project items that are not included in the project item collection provided will be removed from the project,
        /// files that exist in collection but not in project will be added to the project.
        /// </summary>
        /// <param name="baseUpdateCollection">
        /// Root collection to be processed, will synchronize project items with files on disk
        /// being also synchronized on sub-diretories.
        /// </param>
        /// <param name="fileNames">File names contained in </param>
        private void SynchronizeFolderItems(EnvDTE.ProjectItems baseUpdateCollection, IEnumerable<string> fileNames)
        {
            Dictionary<string, EnvDTE.ProjectItem> availableFileItems = new Dictionary<string, EnvDTE.ProjectItem>();
            var resolvedFileNames = this.GetFileNames(fileNames, this.OutputPath);
            var projectRelativeFileNames = this.GetProjectRelativeFileNames(resolvedFileNames, baseUpdateCollection.ContainingProject.FullName);
            var projectRelativeFilePaths = ExtractProjectRelativeFilePaths(projectRelativeFileNames);
            foreach (var relativeFilePath in projectRelativeFilePaths)
            {
                EnvDTE.ProjectItem item = null;
                EnvDTE.ProjectItems projectItems = null;
                // An empty folder path stands for files in the project root, because
                // GetDirectoryName of a bare file name gives an empty string.
                if (String.IsNullOrEmpty(relativeFilePath))
                {
                    // check files in root folder
                    projectItems = baseUpdateCollection;
                }
                else
                {
                    item = DteHelper2.FindInCollection(baseUpdateCollection, relativeFilePath);
                    if (null == item)
                    {
                        continue;
                    }
                    projectItems = item.ProjectItems;
                }
                foreach (EnvDTE.ProjectItem projectItem in projectItems)
                {
                    var fileName = projectItem.FileNames[0];
                    var fileFolderConvention = System.IO.Path.Combine(relativeFilePath, System.IO.Path.GetFileName(fileName));
                    // Only non-folder items whose folder-relative path contains ".generated."
                    // become candidates for deletion or renaming. Other project files are never
                    // touched.
                    if (!projectItem.Kind.ToString().Equals("{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}")
                        && fileFolderConvention.Contains(".generated."))
                    {
                        // The keys are project-relative, such as "Model.Sub\Car.generated.cs", so
                        // they can match projectRelativeFileNames. Add throws if the same key
                        // appears twice.
                        availableFileItems.Add(fileFolderConvention, projectItem);
                    }
                }
            }
            this.SynchronizeFilesToProjectItems(availableFileItems, baseUpdateCollection, resolvedFileNames, projectRelativeFileNames);
        }

        /// <summary>
        /// Synchronizes provided project items with current project file items.
        /// Project items that are not included in the project item collection provided will be removed from the project,
        /// files that exist in collection but not in project will be added to the project.
        /// </summary>
        /// <param name="templateProjectItem">Project item is actually reference to the rlinq file being processed, filtering
        ///     only dependent items of rlinq file will select containing generated files.</param>
        /// <param name="fileNames">File names contained in collection (before generation). Required to resolve file names of items that were added to the container project but are not part of the rlinq file
        /// container folder. Those files are "spread" in the container folder (outout folder) and will only be included if 
        /// a generated file exists with the same file name in the output folder.</param>
        private void SynchronizeDependentItems(EnvDTE.ProjectItem templateProjectItem, IEnumerable<string> fileNames)
        {
            Dictionary<string, EnvDTE.ProjectItem> availableProjectItems = new Dictionary<string, EnvDTE.ProjectItem>();

            foreach (EnvDTE.ProjectItem subItem in templateProjectItem.ProjectItems)
            {
                // The keys are full paths, compared against OutputPath-combined names. Add throws
                // if two sub-items report the same path.
                availableProjectItems.Add(subItem.FileNames[0], subItem);
            }
            var resolvedFileNames = this.GetFileNames(fileNames, this.OutputPath);
            SynchronizeFilesToProjectItems(availableProjectItems, templateProjectItem.ProjectItems, resolvedFileNames, resolvedFileNames);
        }

        /// <summary>
        /// Synchronizes provided project items with current project file items.
        /// Project items that are not included in the project item collection provided will be removed from the project,
        /// files that exist in collection but not in project will be added to the project.
        /// </summary>
        /// <param name="availableProjectItems">List of available project items to be synchronized with file names provided.
        ///     If a file is not included in the file names list it is deleted from the project.</param>
        /// <param name="collectionToUpdate">Collection being updated. Serves to add files to the collection.</param>
        /// <param name="fileNames">File names contained in collection</param>
        /// <param name="relativeFileNames">Unique keys that resolve the availableProjectItems in order to find their actual names.</param>
        private void SynchronizeFilesToProjectItems(Dictionary<string, EnvDTE.ProjectItem> availableProjectItems, EnvDTE.ProjectItems collectionToUpdate, IEnumerable<string> fileNames, IEnumerable<string> relativeFileNames)
        {
            // perform deletion on item
            foreach (KeyValuePair<string, EnvDTE.ProjectItem> keyPair in availableProjectItems)
            {
                if (!relativeFileNames.Contains(keyPair.Key)
                    // Exclude project items that were created by the user and are used to save the code generation settings for the current rlinq file.
                    // Generated files follow a convention of having the same name as the rlinq file but with a trailing dot and additional extensions.
                    && !(System.IO.Path.GetFileNameWithoutExtension(keyPair.Key) + ".").StartsWith(reservedFilePrefix)
                    && !keyPair.Key.EndsWith(".diagram")
                    )
                {
                    var targetFileName = keyPair.Key;
                    // Items that exist in the project but changed location can be found and re-organized instead of deleted
                    var missingFile = relativeFileNames.FirstOrDefault(f=>string.Equals(f, targetFileName, StringComparison.OrdinalIgnoreCase));
                    if (missingFile != null)
                    {
                        // A file that still exists in the project was found in a location different from the currently synchronized location.
                        keyPair.Value.Name = Guid.NewGuid().ToString();
                        keyPair.Value.Name = Path.GetFileName(missingFile);
                    }
                    else
                    {
                        keyPair.Value.Delete();
                    }
                }
            }

            // perform addition on items that are missing from the project.
            foreach (string fileName in fileNames)
            {
                // Every listed file that is not already a key is added with its full path.
                if (!availableProjectItems.ContainsKey(fileName))
                {
                    collectionToUpdate.AddFromFile(Path.GetFullPath(fileName));
                }
            }
        }

        /// <summary>
        /// This is evaluated lazily, and every enumeration recombines the paths. Callers that use
        /// Contains and FirstOrDefault repeatedly pay for that each time.
        /// </summary>
        protected IEnumerable<String> GetFileNames(IEnumerable<string> fileNames, string projectFolderRelativePath)
        {
            foreach (var fileName in fileNames)
            {
                // Path.Combine returns a rooted fileName unchanged, so only relative entries are
                // resolved against the base. For example, "C:\p\Gen\" and "Model.Sub\Car.cs" give
                // "C:\p\Gen\Model.Sub\Car.cs".
                var relativeFilePath = Path.Combine(projectFolderRelativePath, fileName);
                yield return relativeFilePath;
            }
        }

        protected IEnumerable<String> GetProjectRelativeFileNames(IEnumerable<string> resolvedFileNames, string projectPath)
        {
            foreach (var fileName in resolvedFileNames)
            {
                var relativeFilePath = PathHelper.RelativePathTo(projectPath, fileName);
                yield return relativeFilePath;
            }
        }

        private IEnumerable<string> ExtractProjectRelativeFilePaths(IEnumerable<string> projectRelativeFileNames)
        {
            HashSet<string> relativeFilePaths = new HashSet<string>();
            foreach (var fileName in projectRelativeFileNames)
            {
                var relativeFilePath = Path.GetDirectoryName(fileName);
                if (!relativeFilePaths.Contains(relativeFilePath))
                {
                    relativeFilePaths.Add(relativeFilePath);
                }
            }
            return relativeFilePaths;
        }

        /// <summary>
        /// Verifies if OutputPath is set out of RLinq file location or in child directories. 
        /// </summary>
        /// <returns></returns>
        protected string GetSafeCodeGenPath()
        {
            string path = string.Empty;
            string rlinqFullName = this.templateProjectItem.Document != null ? this.templateProjectItem.Document.Path : this.templateProjectItem.FileNames[0];
            if (!string.IsNullOrEmpty(rlinqFullName))
            {
                var extension = System.IO.Path.GetExtension(rlinqFullName);
                // A path with an extension is treated as a file and reduced to its folder. Without
                // an extension it is used as the folder.
                if (!string.IsNullOrEmpty(extension))
                {
                    path = System.IO.Path.GetDirectoryName(rlinqFullName);

                }
                else
                {
                    path = System.IO.Path.GetFullPath(rlinqFullName);
                }
            }
            return this.GetSafeCodeGenPath(path);
        }

        /// <summary>
        /// Marks file read only attribute as inactive and then performs project check out
        /// </summary>
        /// <param name="fileName">File to be accessed on the filesystem</param>
        protected override void MakeFileWritable(string fileName)
        {
            var sc = this.dte.SourceControl;
            // This version asks source control to check the file out, and only for items
            // under control that are not already checked out. The read-only attribute is then
            // cleared by the base implementation.
            if (sc != null && sc.IsItemUnderSCC(fileName) && !sc.IsItemCheckedOut(fileName))
            {
                // NOTE: It appears that this operations are not thread safe meaning we must perform it synchronously from any other tasks.
                this.checkOutAction.EndInvoke(this.checkOutAction.BeginInvoke(fileName, null, null));
            }
            base.MakeFileWritable(fileName);
        }
    }

    /// <summary>
    /// Helper to generate code with the provided host service interface for
    /// code generation not related to an attached item in a project (e.g. web application project)
    /// </summary>
    public class GenericServiceProviderTemplateContext : ServiceProviderTemplateContext
    {
        private EnvDTE.Project project;
        internal GenericServiceProviderTemplateContext(IServiceProvider serviceProvider, ITextTemplatingEngineHost host, string projectItemPath, StringBuilder template)
            : this (serviceProvider, host, projectItemPath, template, new CodeGenerationSettings())
        {
        }

        internal GenericServiceProviderTemplateContext(IServiceProvider serviceProvider, ITextTemplatingEngineHost host, string projectItemPath, StringBuilder template, CodeGenerationSettings settings)
            : base(serviceProvider, host, template, settings )
        {
            this.project = DteHelper2.FindProjectByName(dte, projectItemPath);
            if (this.project == null)
            {
                // The project must exist by this name, otherwise construction fails.
                throw new ArgumentOutOfRangeException("projectItemPath");
            }
            // This replaces the sync set by the base constructor, so items are added to the named
            // project instead of under the template item.
            this.projectSyncAction = (keepFileNames) => ProjectSynchronization(this.project, keepFileNames);
        }

        public override string DefaultProjectNamespace
        {
            get
            {
                return GetProjectNamespace(project);
            }
        }

        private void ProjectSynchronization(EnvDTE.Project project, IEnumerable<string> fileNames)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            // update project file
            var projectFilePath = project.FullName;
            // The project file is checked out before items are added, because adding items changes
            // it.
            this.MakeFileWritable(projectFilePath);

            // do not add files to project unless visual studio is set output folder in project
            if (this.CodeGenerationSettings != null &&
                this.CodeGenerationSettings.OutputMode == OutputFileMode.OutputProjectRoot && 
                !string.IsNullOrEmpty(this.NewItemFullPath) &&
                (Path.GetDirectoryName(this.NewItemFullPath) != Path.GetDirectoryName(this.OutputPath)))
            {
                return;
            }

            var resolvedFileNames = this.GetFileNames(fileNames, this.OutputPath);
            foreach (var fileName in resolvedFileNames)
            {
                // Only files that exist on disk are added. Nothing is removed here.
                if (File.Exists(fileName))
                {
                    project.ProjectItems.AddFromFile(fileName);
                }
            }
        }
    }
}
