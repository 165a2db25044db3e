/*
 * Shows checkable items in a ListBox and marks the list invalid, with a red border and a visible
 * error panel, whenever no item is checked. Validation runs once in the constructor, after the
 * default border brush has been captured, and again after every checkbox click and key press.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for MultipleSelectionView.xaml
    /// </summary>
    public partial class MultipleSelectionView : UserControl, IMultipleSelectionView
    {
        /// <summary>
        /// Border brush read from the ListBox at construction and restored whenever at least one
        /// item is checked.
        /// </summary>
        private SolidColorBrush defaultBrush;
        private SolidColorBrush errorBrush;

        public MultipleSelectionView()
        {
            this.InitializeComponent();

            // Initialize must run before Validate so defaultBrush holds the brush from the XAML
            // rather than null.
            this.Initialize();
            this.Validate();
        }       
        
        #region Public methods

        /// <summary>
        /// A null sequence leaves the border and panel as they are; an empty sequence counts as
        /// nothing checked and shows the error.
        /// </summary>
        public void Validate(IEnumerable<MultipleSelectionViewModel.CheckableItemWithName> items)
        {
            if (items == null)
                return;

            // Is there any selected item
            if (items.Any(x => x.IsChecked))
            {
                this.ListBox.BorderBrush = this.defaultBrush;
                this.ErrorMessageDockPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                this.ListBox.BorderBrush = this.errorBrush;
                this.ErrorMessageDockPanel.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Private methods

        private void Initialize()
        {
            this.defaultBrush = (SolidColorBrush)this.ListBox.BorderBrush;
            this.errorBrush = Brushes.Red;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Toggles the checkbox that raised the event; IsChecked is a nullable bool, so an
                // indeterminate value stays null after negation. Validation below runs for every
                // key, not only Space.
                CheckBox checkBox = sender as CheckBox;
                if (checkBox != null)
                    checkBox.IsChecked = !(checkBox.IsChecked);
            }

            this.Validate();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.Validate();
        }

        private void Validate()
        {
            // OfType skips any list entry that is not a CheckableItemWithName, so such entries
            // never count as checked.
            IEnumerable<MultipleSelectionViewModel.CheckableItemWithName> cItems = this.ListBox.Items.OfType<MultipleSelectionViewModel.CheckableItemWithName>();

            this.Validate(cItems);
        }

        #endregion


        #region IView Members

        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion
    }
}
