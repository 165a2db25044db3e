using System;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project domain model file model object.
    /// </summary>
    public class VsDomainModelFile : VsProjectFile, IDomainModelFile
    {
        /// <summary>
        /// The domain metadata. Null until assigned, or until it is loaded on first read of Model.
        /// </summary>
        private MetadataContainer model;

        /// <summary>
        /// Initializes a new instance of <see cref="VsDomainModelFile"/>.
        /// </summary>
        /// <param name="name">The domain model file name.</param>
        public VsDomainModelFile(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsDomainModelFile"/>.
        /// </summary>
        /// <param name="name">The domain model file name.</param>
        /// <param name="content">The domain model content.</param>
        public VsDomainModelFile(string name, string content)
            : base(name, content)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsDomainModelFile"/>.
        /// </summary>
        /// <param name="name">The domain model file name.</param>
        /// <param name="contentBytes">The domain model content as bytes.</param>
        public VsDomainModelFile(string name, byte[] contentBytes)
            : base(name, contentBytes)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsDomainModelFile"/>.
        /// </summary>
        /// <param name="name">The domain model file name.</param>
        /// <param name="model">The domain <see cref="MetadataContainer"/> instance.</param>
        public VsDomainModelFile(string name, MetadataContainer model)
            : base(name)
        {
            // The source must be Model before the assignment, or the setter throws. A non-null
            // model marks the new file Modified.
            DefaultContentSource = DefaultContentSource.Model;
            Model = model;
        }

        /// <summary>
        /// Gets the domain model file kind type.
        /// </summary>
        public override ProjectItemKind Kind
        {
            get { return ProjectItemKind.DomainModelFile; }
        }

        /// <summary>
        /// Gets the domain <see cref="MetadataContainer"/> level instance contained in this file.
        /// </summary>
        public virtual MetadataContainer Model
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
                    if (DefaultContentSource != DefaultContentSource.Model &&
                        DefaultContentSource != DefaultContentSource.Model)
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
        /// Submits the changes done to the domain model.
        /// </summary>
        public virtual void SubmitModelChanges()
        {
            // Used after editing the existing MetadataContainer in place, which the setter would
            // ignore because the reference is unchanged. Only the changed event is raised, and the
            // file becomes Modified unless it is Added.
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
        internal void InternalSetModel(MetadataContainer model)
        {
            // Bypasses the source check, the events and the state change, for use by loaders.
            if (model != this.model)
                this.model = model;
        }

        #endregion
    }
}
