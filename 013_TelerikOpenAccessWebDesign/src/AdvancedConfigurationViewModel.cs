/*
 * Backs the Advanced page of a data source setup flow, deciding whether insert, update and delete
 * can be switched on. Activate reads DataSourceConfiguration and SelectConfiguration from the
 * shared session store and loads the three flags. Deactivate writes the flags back into
 * DataSourceConfiguration, so Activate is expected to run first on the same session. Advanced
 * options stay available only for PropertySelect mode with no ungrouped projections. In every
 * other case all flags are cleared, and that cleared state is what Deactivate later stores.
 */
#pragma warning disable 1591

namespace Telerik.OpenAccess.Web.Design
{   
    #region using

	using System;
    using Telerik.OpenAccess.Metadata;
    using SelectMode = DataSourceSelectMode;
    
	#endregion using

    public class AdvancedConfigurationViewModel : Telerik.OpenAccess.Common.UI.PartViewModel<IAdvancedConfigurationView>, IDataSourcePartViewModel
    {
        /// <summary>
        /// Builds the concrete AdvancedConfigurationView; the second constructor accepts any
        /// IAdvancedConfigurationView in its place.
        /// </summary>
        public AdvancedConfigurationViewModel()
            :this(new AdvancedConfigurationView())
        { }

        public AdvancedConfigurationViewModel(IAdvancedConfigurationView view)
            :base(view)
        { }

        public override void Initialize(IStoreDataContainer session)
        {
            // Initialize does not touch the session: it only sets starting values, with the page
            // enabled and every operation off until Activate supplies real values.
            this.IsAdvancedEnabled = true;

            this.EnableInsert = false;
            this.EnableUpdate = false;
            this.EnableDelete = false;
        }

        public override void Activate(IStoreDataContainer session)
        {
            if (session == null) 
            {
                throw new ArgumentNullException("session");
            }

            // A missing session entry comes back as null and is reported as
            // ArgumentOutOfRangeException named after the key, not as a null argument.
            DataSourceConfiguration dsc = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (dsc == null)
            {
                throw new ArgumentOutOfRangeException("DataSourceConfiguration");
            }

            SelectConfiguration selectConfig = session.GetData<SelectConfiguration>("SelectConfiguration");
            if (selectConfig == null) 
            {
                throw new ArgumentOutOfRangeException("SelectConfiguration");
            }

            // For example, PropertySelect with two ungrouped projections disables the page, and so
            // does any other select mode. PropertySelect with a null or empty projection list
            // falls through to the enable path below.
            if (selectConfig.SelectMode == SelectMode.PropertySelect)
            {
                if (selectConfig.UngroupedProjections != null && selectConfig.UngroupedProjections.Count != 0)
                {
                    this.IsAdvancedEnabled = false;
                    this.EnableInsert = false;
                    this.EnableUpdate = false;
                    this.EnableDelete = false;

                    return;

                }
            }
            else 
            {
                this.IsAdvancedEnabled = false;
                this.EnableInsert = false;
                this.EnableUpdate = false;
                this.EnableDelete = false;

                return;
            }

            // Only reached for a plain PropertySelect, where the stored configuration is the
            // source of the three flags.
            this.IsAdvancedEnabled = true;
            this.EnableInsert = dsc.EnableInsert;
            this.EnableUpdate = dsc.EnableUpdate;
            this.EnableDelete = dsc.EnableDelete;

        }

        public override void Deactivate(IStoreDataContainer session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            DataSourceConfiguration dsc = session.GetData<DataSourceConfiguration>("DataSourceConfiguration");
            if (dsc == null)
            {
                throw new ArgumentOutOfRangeException("DataSourceConfiguration");
            }

            // The flags are copied back whether or not the page was enabled, so a disabled page
            // writes false over any stored true values.
            dsc.EnableInsert = this.EnableInsert;
            dsc.EnableUpdate = this.EnableUpdate;
            dsc.EnableDelete = this.EnableDelete;
        }

        public override string Title
        {
            get { return "Advanced"; }
        }

        /// <summary>
        /// Returns an empty string rather than a short label.
        /// </summary>
        public override string ShortName
        {
            get { return String.Empty; }
        }

        private bool enableInsert;
        private bool enableUpdate;
        private bool enableDelete;
        private bool isAdvancedEnabled;

        public bool IsAdvancedEnabled
        {
            get
            {
                return isAdvancedEnabled;
            }
            set
            {
                // The equality check means a change notification is raised only on a real change,
                // so setting the same value twice stays silent.
                if (this.isAdvancedEnabled != value)
                {
                    isAdvancedEnabled = value;
                    base.OnPropertyChanged("IsAdvancedEnabled");
                }
            }
        }


        public bool EnableInsert
        {
            get
            {
                return this.enableInsert;
            }
            set
            {
                if (this.enableInsert != value)
                {
                    this.enableInsert = value;
                    base.OnPropertyChanged("EnableInsert");
                }
            }
        }

        public bool EnableUpdate
        {
            get
            {
                return this.enableUpdate;
            }
            set
            {
                if (this.enableUpdate != value)
                {
                    this.enableUpdate = value;
                    base.OnPropertyChanged("EnableUpdate");
                }
            }
        }

        public bool EnableDelete
        {
            get
            {
                return this.enableDelete;
            }
            set
            {
                if (this.enableDelete != value)
                {
                    this.enableDelete = value;
                    base.OnPropertyChanged("EnableDelete");
                }
            }
        }

        /// <summary>
        /// This method should not be used. It is created only because it is defined on the interface.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// This method should not be used. It is created only because it is defined on the interface.
        /// </summary>
        public void UpdatePreview()
        {
        }
    }
}
