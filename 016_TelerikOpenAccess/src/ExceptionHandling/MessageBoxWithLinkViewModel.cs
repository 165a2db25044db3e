using System.Diagnostics;
using System.Windows.Input;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// A message with a link under it; following the link opens its target in the shell.
    /// </summary>
    public class MessageBoxWithLinkViewModel : EhlViewModelBase<IWindow>
    {
        private ICommand openLinkCommand;

        public MessageBoxWithLinkViewModel(IWindow view)
            : base(view)
        {
        }

        public string Title { get; set; }

        public string MessageText { get; set; }

        public string LinkTitle { get; set; }

        public string TargetUrl { get; set; }

        public ICommand OpenLinkCommand
        {
            get
            {
                return openLinkCommand ?? (openLinkCommand = new RelayCommand(p => Process.Start(TargetUrl), p => !string.IsNullOrEmpty(TargetUrl)));
            }
        }
    }
}
