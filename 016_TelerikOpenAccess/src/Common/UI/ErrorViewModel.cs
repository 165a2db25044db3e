/*
 * Holds the content of an error dialog: a fixed title, a message, optional details and a flag for
 * whether the details are shown. Each settable property raises PropertyChanged only when its value
 * actually changes, so bound controls refresh only on real changes.
 */
using Telerik.OpenAccess.Infrastructure.Utilities;

namespace Telerik.OpenAccess.Common.UI
{
    public class ErrorViewModel : ViewModelBase<IErrorView>
    {
        private string messageText;
        private string detailsText;
        private bool showDetails;
        public ErrorViewModel()
            : this(new ErrorView())
        {
        }

        public ErrorViewModel(IErrorView view)
            : base(view)
        {
        }

        public string Title
        {
            get { return "Telerik Data Access"; }
        }

        public string MessageText
        {
            get { return this.messageText; }
            set
            {
                // Strings compare by value here, so setting the same text again raises no
                // notification and causes no rebinding.
                if (this.messageText != value)
                {
                    this.messageText = value;
                    this.OnPropertyChanged("MessageText");
                }
            }
        }


        public string DetailsText
        {
            get { return this.detailsText; }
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
            get { return this.showDetails; }
            set
            {
                if (this.showDetails != value)
                {
                    this.showDetails = value;
                    this.OnPropertyChanged("ShowDetails");

                }
            }
        }
    }
}
