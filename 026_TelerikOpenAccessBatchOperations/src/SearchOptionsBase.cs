/*
 * Holds the AdvancedMode flag for search options and raises PropertyChanged only when the value
 * actually changes, so bound views are not refreshed by assignments that change nothing.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System.Windows;
    using System.ComponentModel;

    public  class SearchOptionsBase : INotifyPropertyChanged
    {
        private bool advancedMode;
        public bool AdvancedMode
        {
            get
            {
                return this.advancedMode;
            }
            set
            {
                // Setting false when the flag is already false leaves the field as it is and
                // raises no event.
                if (this.advancedMode != value)
                {
                    this.advancedMode = value;
                    this.OnPropertyChanged("AdvancedMode");
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and raising is skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
