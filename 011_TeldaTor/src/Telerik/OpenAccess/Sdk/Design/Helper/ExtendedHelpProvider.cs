/*
 * Extends the WinForms HelpProvider with an IHelp object that shows topics, plus a parent control,
 * an F1 keyword and a URL set through properties. DisplayTopicFromF1Keyword asks the IHelp object
 * for the keyword's topic and falls back to DisplayTopicFromURL when no keyword is set, so Help
 * must be assigned before either call. The static SetShowIEHelp walks a control tree and changes
 * the ShowHelp flag of a given provider.
 */
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Helper
{
    public class ExtendedHelpProvider : HelpProvider
    {
        private string url;
        private string f1keyword;
        private IHelp vsHelp;
        private Control parent;

        public ExtendedHelpProvider(Control parent)
            :base()
        {
            this.parent = parent;
        }

        public ExtendedHelpProvider(Control parent, IHelp vsHelp)
            : this(parent)
        {
            this.parent = parent;
            this.vsHelp = vsHelp;
        }

        public Control Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public IHelp Help
        {
            get
            {
                return this.vsHelp;
            }
            set
            {
                this.vsHelp = value;
            }
        }

        public string F1Keyword
        {
            get
            {
                return this.f1keyword;
            }
            set
            {
                this.f1keyword = value;
            }
        }

        public string URL
        {
            get 
            {
                return this.url; 
            }
            set 
            {
                this.url = value;
            }
        }

        public void DisplayTopicFromF1Keyword()
        {
            if (String.IsNullOrEmpty(this.f1keyword))
            {
                DisplayTopicFromURL();
            }
            else
            {
                this.vsHelp.DisplayTopicFromF1Keyword(this.f1keyword);
            }
        }

        public void DisplayTopicFromURL()
        {
            this.vsHelp.DisplayTopicFromURL(this.url);
        }

        /// <summary>
        /// Recursion happens only into controls that have children, and each recursive call updates
        /// its own root first. Only controls whose ShowHelp is currently true are changed, so
        /// passing true leaves controls that are off as they are.
        /// </summary>
        public static void SetShowIEHelp(Control parent, HelpProvider helpProvider1, bool show)
        {
            if (helpProvider1.GetShowHelp(parent))
            {
                helpProvider1.SetShowHelp(parent, show);
            }
            foreach (Control item in parent.Controls)
            {
                if (item.Controls.Count > 0)
                {
                    SetShowIEHelp(item, helpProvider1, show);
                }
                else if (helpProvider1.GetShowHelp(item))
                {
                    helpProvider1.SetShowHelp(item, show);
                }
            }
        }
    }
}
