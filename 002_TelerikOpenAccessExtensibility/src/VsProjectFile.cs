using System;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project file model object.
    /// </summary>
    public abstract class VsProjectFile : VsProjectItem, IProjectFile
    {
        /// <summary>
        /// A null cache means the content is not loaded yet, so the getters call LoadModels.
        /// </summary>
        private string stringModel;
        private byte[] byteArrayModel;

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        protected VsProjectFile(string name)
            : base(name)
        {
            // String is the default. Only the content that matches DefaultContentSource may be
            // assigned through the public setters.
            DefaultContentSource = DefaultContentSource.String;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        /// <param name="content">The content.</param>
        protected VsProjectFile(string name, string content)
            : this(name)
        {
            DefaultContentSource = DefaultContentSource.String;
            // Goes through the public setter, so a non-null content marks the new file Modified
            // and raises the change events. A null content leaves it Ready.
            StringContent = content;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        /// <param name="contentBytes">The content as bytes.</param>
        protected VsProjectFile(string name, byte[] contentBytes)
            : this(name)
        {
            DefaultContentSource = DefaultContentSource.Bytes;
            // The source must be switched to Bytes before this line, or the setter throws.
            BytesContent = contentBytes;
        }

        /// <summary>
        /// Gets or sets the default content source of information contained in the file.
        /// </summary>
        public virtual DefaultContentSource DefaultContentSource { get; set; }

        /// <summary>
        /// Gets the string representation of the file content.
        /// </summary>
        public virtual string StringContent
        {
            get
            {
                // A null result from loading is not cached, so each read of an unloaded file calls
                // LoadModels again.
                if (stringModel == null)
                {
                    LoadModels();
                }

                return stringModel;
            }
            set
            {
                if (value != stringModel)
                {
                    // Checked only when the value differs, so reassigning the current content
                    // works under any source.
                    if (DefaultContentSource != DefaultContentSource.String)
                    {
                        throw new InvalidOperationException(string.Format("You cannot set the string content while 'DefaultContentSource' property is set to '{0}'.",
                            DefaultContentSource.ToString()));
                    }

                    const string propertyName = "StringContent";
                    // Raised before the assignment. It throws for a Deleted file, leaving the
                    // content unchanged.
                    OnPropertyChanging(propertyName);

                    stringModel = value;

                    OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Gets the bytes array representation of the file content.
        /// </summary>
        public virtual byte[] BytesContent
        {
            get
            {
                if (byteArrayModel == null)
                {
                    LoadModels();
                }

                return byteArrayModel;
            }
            set
            {
                // Arrays compare by reference. A different array holding equal bytes still counts
                // as a change and marks the file Modified.
                if (value != byteArrayModel)
                {
                    if (DefaultContentSource != DefaultContentSource.Bytes)
                    {
                        throw new InvalidOperationException(string.Format("You cannot set the bytes content while 'DefaultContentSource' property is set to '{0}'.",
                         DefaultContentSource.ToString()));
                    }

                    const string propertyName = "BytesContent";
                    OnPropertyChanging(propertyName);

                    byteArrayModel = value;

                    OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Gets the name of the item without the extension.
        /// </summary>
        public virtual string FileName
        {
            get { return PathUtility.Instance.GetFileNameWithoutExtension(Name); }
        }

        /// <summary>
        /// Gets the extension of the name.
        /// </summary>
        public virtual string FileExtension
        {
            get { return PathUtility.Instance.GetExtension(Name); }
        }

        /// <summary>
        /// Gets the full path of the project file item. It is beginning from the corresponding solution directory.
        /// </summary>
        public override string FullPath
        {
            get
            {
                // The solution directory, when set, takes precedence over the project and parent
                // paths.
                if (SolutionDirectory != null)
                    return PathUtility.Instance.Combine(PathUtility.Instance.GetSafeDirectoryName(SolutionDirectory.FullPath), Name);
                return base.FullPath;
            }
        }

        /// <summary>
        /// Gets the solution directory where the project this file located is.
        /// </summary>
        public virtual ISolutionDirectory SolutionDirectory
        {
            get;
            protected internal set;
        }

        /// <summary>
        /// Loads the content models of this file through the models manager registered for its kind.
        /// </summary>
        protected virtual void LoadModels()
        {
            // Does nothing when no manager is registered for this Kind, so the content stays null.
            if (RegisterContainer.ProjectItemKindToVsProjectFileModelsManager != null)
            {
                IVsProjectFileModelsManager itemModelManager = RegisterContainer.ProjectItemKindToVsProjectFileModelsManager.GetItem(Kind);

                if (itemModelManager != null)
                {
                    itemModelManager.LoadModels(this);
                }
            }
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                SolutionDirectory = null;
                stringModel = null;
                byteArrayModel = null;
            }
        }

        #region internal methods

        /// <summary>
        /// Sets internally the given content to the string content property.
        /// </summary>
        internal void InternalSetStringContent(string content)
        {
            // Bypasses the source check, the events and the state change, so loaders can fill
            // content without marking the file Modified.
            if (content != stringModel)
                stringModel = content;
        }

        /// <summary>
        /// Sets internally the given content to the bytes content property.
        /// </summary>
        internal void InternalSetBytesContent(byte[] content)
        {
            if (content != byteArrayModel)
                byteArrayModel = content;
        }

        #endregion
    }
}
