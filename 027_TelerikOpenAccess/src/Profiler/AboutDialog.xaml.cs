using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Telerik.OpenAccess.Profiler
{
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
            this.versionTextBlock.Text = "Version " + "2015.2.624.1";
            this.copyrightTextBlock.Text = "Copyright (C) 1996-2015 Contoso Software";
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Marking the event handled stops it from routing any further once the process for the
            // link's absolute URI has been started.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
