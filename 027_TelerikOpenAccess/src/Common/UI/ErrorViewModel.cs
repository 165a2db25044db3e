/*
 * View model behind the error window. It holds the message, the optional details text and whether
 * details are shown, and raises change notification for each so the bound view updates.
 * ErrorHelper fills these in before showing the view.
 */
namespace Telerik.OpenAccess.Common.UI
{
    public class ErrorViewModel : ViewModelBase<IErrorView>
    {
        private string messageText;
        private string detailsText;
        private bool showDetails;
        
        /// <summary>
        /// The parameterless form creates its own ErrorView; the base constructor then makes this
        /// model the view's DataContext.
        /// </summary>
        public ErrorViewModel() : this(new ErrorView())
        {
        }

        public ErrorViewModel(IErrorView view) : base(view)
        {            
        }

        public string Title
        {
            // Fixed caption, the same text ErrorHelper's message boxes use.
            get { return "Telerik Data Access"; }
        }

        public string MessageText
        {
            get
            {
                return this.messageText;
            }
            set
            {
                if (this.messageText != value)
                {
                    this.messageText = value;
                    this.OnPropertyChanged("MessageText");
                }
            }
        }

        public string DetailsText
        {
            get
            {
                return this.detailsText;
            }
            set
            {
                if (this.detailsText != value)
                {
                    this.detailsText = value;
                    this.OnPropertyChanged("DetailsText");
                }
            }
        }

        public bool ShowDetails
        {
            get
            {
                return this.showDetails;
            }
            set
            {
                // Notification is raised only on an actual change, as in the other setters.
                if (this.showDetails != value)
                {
                    this.showDetails = value;
                    this.OnPropertyChanged("ShowDetails");
                }
            }
        }
    }
}
