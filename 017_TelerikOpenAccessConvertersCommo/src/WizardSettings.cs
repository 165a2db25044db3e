using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents the wizard settings.
    /// </summary>
    public class WizardSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardSettings"/> class.
        /// </summary>
        public WizardSettings()
        {
            // Defaults: original files are excluded and the log is shown unless the wizard changes
            // this.
            this.FilesForConversion = new Collection<UpdateItem>();
            this.ExcludeOriginalFile = true;
            this.ShowLog = true;
        }

        /// <summary>
        /// Gets the files for conversion.
        /// </summary>
        /// <value>The files for conversion.</value>
        public Collection<UpdateItem> FilesForConversion { get; private set; }
        
        /// <summary>
        /// Gets or sets the selected file for conversion.
        /// </summary>
        /// <value>The selected file for conversion.</value>
        public UpdateItem SelectedFileForConversion { get; set; }
            
        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the language of the project.
        /// </summary>
        /// <value>The language of the project.</value>
        public string ProjectLanguage { get; set; }

        /// <summary>
        /// Gets or sets the solution directory.
        /// </summary>
        /// <value>The solution directory.</value>
        public string SolutionDirectory { get; set; }

        /// <summary>
        /// Gets or sets the backup directory.
        /// </summary>
        /// <value>The backup directory.</value>
        public string BackupDirectory { get; set; }

        /// <summary>
        /// Gets or sets the namespace.
        /// </summary>
        /// <value>The namespace.</value>
        public string Namespace { get; set; }

        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>The destination.</value>
        public string DestinationPath { get; set; }

        /// <summary>
        /// Gets or sets the project directory.
        /// </summary>
        /// <value>The project directory.</value>
        public string ProjectDirectory { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets the full name of the file.
        /// </summary>
        /// <value>The full name of the file.</value>
        public string FileFullPath
        {
            get
            {
                // Null until both the destination folder and the file name are set.
                if (string.IsNullOrEmpty(this.DestinationPath) || string.IsNullOrEmpty(this.FileName))
                {
                    return null;
                }

                var fileName = this.FileName;
                // The extension is appended only if missing, checked case insensitively: "Model"
                // becomes "Model.rlinq", while "Model.RLINQ" stays as is.
                if (!this.FileName.ToLower().EndsWith(".rlinq"))
                {
                    fileName = this.FileName + ".rlinq";
                }

                return Path.Combine(this.DestinationPath, fileName);
            }
        }

        /// <summary>
        /// Gets or sets the show browse for folder dialog.
        /// </summary>
        /// <value>The show browse for folder dialog.</value>
        public Func<string> ShowBrowseForFolderDialog { get; set; }
            
        /// <summary>
        /// Gets or sets a value indicating whether [exclude original file].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exclude original file]; otherwise, <c>false</c>.
        /// </value>
        public bool ExcludeOriginalFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show log].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show log]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLog { get; set; }
    }
}
