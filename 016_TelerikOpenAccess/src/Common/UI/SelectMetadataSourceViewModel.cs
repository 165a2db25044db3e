/*
 * Wizard page view model for choosing where domain service metadata comes from: rlinq files,
 * compiled contexts or fluent mapping sources. Changing MetadataSourceType updates the displayed
 * Description from a fixed map. Initialize reads the page settings from the session and resets the
 * choice to RlinqFile. Deactivate then loads context data for the chosen source from the session's
 * project and stores it in the session. It does so only when the choice has changed or nothing has
 * been stored since the last Initialize.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class SelectMetadataSourceViewModel : PartViewModel<ISelectMetadataSourceView>
    {
        public SelectMetadataSourceViewModel()
            : this(new SelectMetadataSourceView())
        {
            // Uses the field's default enum value, since no source has been chosen yet. The lookup
            // throws if that value has no description.
            this.Description = this.Descriptions[this.MetadataSourceType];
        }

        public SelectMetadataSourceViewModel(ISelectMetadataSourceView view)
            : base(view)
        {
        }

        public Dictionary<DomainServiceMetadataSource, string> Descriptions
        {
            get
            {
                // Built once, on first read, with three entries. Looking up any other source value
                // throws KeyNotFoundException.
                if (this.descriptions == null)
                {
                    descriptions = new Dictionary<DomainServiceMetadataSource, string>();
                    descriptions.Add(DomainServiceMetadataSource.RlinqFile, "Retrieves all Rlinq files from the available projects. The rlinq files are used to construct the metadata needed by the wizard.");
                    descriptions.Add(DomainServiceMetadataSource.OpenAccessContext, "Retrieves the Telerik Data Access contexts from the available compiled assemblies. The metadata is constructed from the context via reflection.");
                    descriptions.Add(DomainServiceMetadataSource.FluentMetadataSource, "Retrieves the fluent mapping sources from the available compiled assemblies. The metadata is constructed from the mapping sources via reflection.");
                }

                return descriptions;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (string.Equals(value, this.description)==false)
                {
                    this.description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        public DomainServiceMetadataSource MetadataSourceType
        {
            get
            {
                return metadataSourceType;
            }
            set
            {
                if (this.metadataSourceType != value)
                {
                    this.metadataSourceType = value;
                    this.OnPropertyChanged("MetadataSourceType");
                    // Throws KeyNotFoundException for a value missing from Descriptions, after the
                    // new value has already been stored and announced.
                    this.Description = this.Descriptions[value];
                }
            }
        }

        public override void Initialize(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            // Resetting the choice to RlinqFile, caching it and clearing contextDataInitialized
            // makes the next Deactivate load context data, even if the user keeps the default.
            this.MetadataSourceType = DomainServiceMetadataSource.RlinqFile;
            this.cachedMetadataSourceType = this.MetadataSourceType;
            this.contextDataInitialized = false;
            this.title = session.GetData<string>("SelectMetadataSourceViewTitle");
            this.IncludeEmptyContextOption = session.GetData<bool>("IncludeEmptyContextOption");
            this.AvailableSourceTypes = session.GetData<IList<DomainServiceMetadataSource>>("AvailableMetadataSourceTypes");
        }

        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                return;
            }

            // Skips the reload when the same source has already been stored, so context data is
            // not loaded again.
            if (this.MetadataSourceType != this.cachedMetadataSourceType || this.contextDataInitialized == false)
            {
                this.StoreContextDataInSession(session);
                this.contextDataInitialized = true;
                this.cachedMetadataSourceType = this.MetadataSourceType;
            }
        }

        internal void StoreContextDataInSession(IStoreDataContainer session)
        {
            // A source type not matched below leaves ctxData null. In that case the session entry
            // is not written at all, and any earlier value is kept.
            IList<OpenAccessContextDataBase> ctxData = null;

            EnvDTE.Project project = session.GetData<EnvDTE.Project>("Project");
            if (this.MetadataSourceType == DomainServiceMetadataSource.RlinqFile)
            {
                ctxData = Telerik.OpenAccess.Common.UI.ContextUtils.GetRlinqContextDataFromProject(project);
            }
            else if (this.MetadataSourceType == DomainServiceMetadataSource.OpenAccessContext)
            {
                ctxData = Telerik.OpenAccess.Common.UI.ContextUtils.GetReflectionContextDataFrom(project);
            }
            else if (this.MetadataSourceType == DomainServiceMetadataSource.FluentMetadataSource)
            {
                ctxData = Telerik.OpenAccess.Common.UI.ContextUtils.GetFluentContextDataFromProject(project);
            }

            if (ctxData != null)
            {
                if (this.IncludeEmptyContextOption)
                {
                    // The empty-context entry becomes the first item in the stored list.
                    ctxData.Insert(0, new EmptyContextData());
                }

                session.SetData<IList<OpenAccessContextDataBase>>("OpenAccessContextData", ctxData);
            }
        }

        public override string Title
        {
            get { return this.title; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        public bool IncludeEmptyContextOption { get; set; }

        public IList<DomainServiceMetadataSource> AvailableSourceTypes
        {
            get { return this.availableSourceTypes; }
            set
            {
                // Compares references only, so a different list with equal contents still replaces
                // the old one. No change notification is raised.
                if ((object)this.availableSourceTypes != value)
                {
                    this.availableSourceTypes = value;
                }
            }
        }

        IList<DomainServiceMetadataSource> availableSourceTypes;
        DomainServiceMetadataSource metadataSourceType;
        DomainServiceMetadataSource cachedMetadataSourceType;
        bool contextDataInitialized;
        string title;
        string description;
        Dictionary<DomainServiceMetadataSource, string> descriptions;
    }
}
