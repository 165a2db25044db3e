/*
 * A tree view node that links display text to a resolution action and its validation result. It
 * raises PropertyChanged for its checked, expanded and selected states so a bound tree can follow
 * them. Text, ResolutionAction and ValidationDetail are plain settable properties that raise no
 * notification.
 */
using Telerik.OpenAccess.Metadata.Validation;
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class ResolutionActionItem : ITreeViewItem, INotifyPropertyChanged
    {
        private bool isChecked;
        private bool isExpanded;
        private bool isSelected;

        public string Text { get; set; }
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // Assigning the current value raises no event, so only real changes reach
                // listeners. The same guard is used by IsExpanded and IsSelected.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        public IResolutionAction ResolutionAction { get; set; }

        public ValidationResultItem ValidationDetail { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a call through null.
            PropertyChangedEventHandler handler = PropertyChanged;
            
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns null when Text was never set.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
