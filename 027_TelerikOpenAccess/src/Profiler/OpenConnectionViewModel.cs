namespace Telerik.OpenAccess.Profiler
{
    using Telerik.OpenAccess.Common.UI;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Server, port and database of a live profiler source, kept in the session under
    /// "OnlineSourceConfiguration".
    /// </summary>
    public class OpenConnectionViewModel : PartViewModel<IOpenConnectionView>
    {
        public const string SessionKey = "OnlineSourceConfiguration";
        private IStoreDataContainer session;

        public OpenConnectionViewModel() : this(new OpenConnectionView()) { }

        public OpenConnectionViewModel(IOpenConnectionView view) : base(view) { }

        public string Server { get; set; }

        public int Port { get; set; }

        public string DatabaseName { get; set; }

        public override void Initialize(IStoreDataContainer session)
        {
            var source = session.GetData<ProfilerDataAdapter.OnlineSourceConfiguration>(SessionKey);
            if (source != null)
            {
                this.Server = source.Server;
                this.Port = source.Port;
                this.DatabaseName = source.DatabaseName;
                // The view was bound when this page was created, before the source was read.
                this.OnPropertyChanged("Server");
                this.OnPropertyChanged("Port");
                this.OnPropertyChanged("DatabaseName");
            }
            this.session = session;
        }

        public override void Finish()
        {
            if (this.session != null)
            {
                this.session.SetData(SessionKey, new ProfilerDataAdapter.OnlineSourceConfiguration { Server = this.Server, Port = this.Port, DatabaseName = this.DatabaseName });
            }
        }

        public override string ValidateProperty(string propertyName)
        {
            string errorMessage = string.Empty;
            if ("Server".Equals(propertyName) && string.IsNullOrEmpty(this.Server))
            {
                errorMessage = "The server name is required.";
            }
            else if ("Port".Equals(propertyName) && (this.Port < 1 || this.Port > 65535))
            {
                errorMessage = "The port must be between 1 and 65535.";
            }

            IsDataValid = string.IsNullOrEmpty(errorMessage);
            return errorMessage;
        }

        public override string Title
        {
            get { return "Connect to a Live Application"; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }
    }
}
