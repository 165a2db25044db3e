using System;
using System.Windows;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The wizard's window: shows the host's current step, passes the buttons to the host and
    /// closes with true once the workflow has finished, with false on Cancel.
    /// </summary>
    public partial class DswWorkflowWindow : Window
    {
        private readonly DswWorkflowHost host;

        public DswWorkflowWindow(DswWorkflowHost host)
        {
            this.InitializeComponent();
            this.host = host;
            this.DataContext = host;
            // The workflow may finish after a step's background work, so the window closes on
            // its own thread.
            host.Finished += (sender, e) => this.Dispatcher.BeginInvoke(new Action(() => this.DialogResult = true));
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            this.host.Back();
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            this.host.Next();
        }

        private void Finish_Click(object sender, RoutedEventArgs e)
        {
            this.host.Finish();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.host.Cancel();
            this.DialogResult = false;
        }
    }
}
