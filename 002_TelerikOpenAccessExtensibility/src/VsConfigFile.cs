using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project configuration file model object.
    /// </summary>
    public class VsConfigFile : VsProjectFile, IConfigFile
    {
        /// <summary>
        /// The parsed configuration. Null until assigned, or until it is loaded on first read of
        /// Model.
        /// </summary>
        private ConfigFileModel model;

        /// <summary>
        /// Initializes a new instance of <see cref="VsConfigFile"/>.
        /// </summary>
        /// <param name="name">The configuration file name.</param>
        public VsConfigFile(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsConfigFile"/>.
        /// </summary>
        /// <param name="name">The configuration file name.</param>
        /// <param name="content">The configuration document.</param>
        public VsConfigFile(string name, string content)
            : base(name, content)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsConfigFile"/>.
        /// </summary>
        /// <param name="name">The configuration file name.</param>
        /// <param name="contentBytes">The configuration document as bytes.</param>
        public VsConfigFile(string name, byte[] contentBytes)
            : base(name, contentBytes)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsConfigFile"/>.
        /// </summary>
        /// <param name="name">The configuration file name.</param>
        /// <param name="model">The configuration document model instance.</param>
        public VsConfigFile(string name, ConfigFileModel model)
            : base(name)
        {
            // The source must be Model before the assignment, or the setter throws. A non-null
            // model marks the new file Modified.
            DefaultContentSource = DefaultContentSource.Model;
            Model = model;
        }

        /// <summary>
        /// Gets the config file kind type.
        /// </summary>
        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.ConfigFile; }
        }

        /// <summary>
        /// Gets the <see cref="ConfigFileModel"/> instance contained in the file.
        /// </summary>
        public virtual ConfigFileModel Model
        {
            get
            {
                if (model == null)
                {
                    // A null result is not cached, so every read of an unloaded model loads again.
                    LoadModels();
                }

                return model;
            }
            set
            {
                if (value != model)
                {
                    // Files created from string or byte content reject a new model.
                    if (DefaultContentSource != DefaultContentSource.Model)
                    {
                        throw new InvalidOperationException(string.Format("You cannot set the model while 'DefaultContentSource' property is set to '{0}'.",
                            DefaultContentSource.ToString()));
                    }

                    const string propertyName = "Model";
                    OnPropertyChanging(propertyName);

                    model = value;

                    OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Submits the changes done to the config file model.
        /// </summary>
        public virtual void SubmitModelChanges()
        {
            // Used after editing the existing model object in place, which the setter would ignore
            // because the reference is unchanged. Only the changed event is raised, and the file
            // becomes Modified unless it is Added.
            if (DefaultContentSource != DefaultContentSource.Model)
            {
                throw new InvalidOperationException(string.Format("You cannot submit the model changes while 'DefaultContentSource' property is set to '{0}'.",
                    DefaultContentSource.ToString()));
            }

            OnPropertyChanged("Model");
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                model = null;
            }
        }

        #region internal methods

        /// <summary>
        /// Sets internally the given model to the related property.
        /// </summary>
        internal void InternalSetModel(ConfigFileModel model)
        {
            // Bypasses the source check, the events and the state change, for use by loaders.
            if (model != this.model)
                this.model = model;
        }

        #endregion
    }
}
