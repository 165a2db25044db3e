/*
 * Code-behind for the profiler's main window: it builds the markup-defined content, closes the
 * three split-button drop-downs in the open-file click handler, and closes the window on exit.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System;
    using System.Windows;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.Windows;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IContainerView
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void OnOpenFileClicked(object sender, EventArgs args)
        {
            this.SplitButtonConnectTo.IsOpen = false;
            this.SplitButtonOpenFolder.IsOpen = false;
            this.SplitButtonSave.IsOpen = false;
        }

        private void Exit_Click(object sender, RadRoutedEventArgs e)
        {
            this.Close();
        }
    }
}
