/*
 * Shows a WPF message box for a toolkit-neutral dialog request and returns the user's choice.
 * ShowDialog converts the request's options and icon to WPF enums, shows the box, and maps the
 * clicked button back to a DialogResult; the three private mappers keep no state and can be called
 * in any order.
 */
using Telerik.OpenAccess.Extensibility.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Extensibility.Common
{
    ///<summary>Defines implementation of IDialogService.</summary>
    public class WpfDialogService : IDialogService
    {
        ///<summary>Shows the given dialogSettings.</summary>
        ///<param name="dialogSettings">The given dialogSettings to use.</param>
        ///<returns>The user's answer to the given question.</returns>
        public DialogResult ShowDialog(DialogSettings dialogSettings)
        {
            // The `as` cast yields null for a missing parent and for any parent that is not a WPF
            // Window, so both cases fall back to the application's main window as the owner.
            Window parent = dialogSettings.Parent as Window ?? Application.Current.MainWindow;

            // MessageBox.Show blocks until the user closes the box, so this method is modal and
            // synchronous.
            MessageBoxResult result = MessageBox.Show(
                parent,
                dialogSettings.TextContent,
                dialogSettings.Title,
                GetButtons(dialogSettings.Options),
                GetIcon(dialogSettings.Icon));

            return GetResult(result);
        }

        /// <summary>
        /// Chooses the button set; any options value not listed here gets a single OK button.
        /// </summary>
        private MessageBoxButton GetButtons(DialogOptions options)
        {
            switch (options)
            {
                case DialogOptions.YesNoCancel:
                    return MessageBoxButton.YesNoCancel;
                    
                case DialogOptions.YesNo:
                    return MessageBoxButton.YesNo;
                    
                case DialogOptions.OkCancel:
                    return MessageBoxButton.OKCancel;
                    
                default:
                    // Because of this fallback, adding a new DialogOptions value without a case
                    // here shows only OK rather than failing.
                    return MessageBoxButton.OK;
            }
        }

        /// <summary>
        /// Several WPF images share one value (for example Hand, Error and Stop), so different
        /// DialogIcon values can show the same glyph.
        /// </summary>
        private MessageBoxImage GetIcon(DialogIcon icon)
        {
            switch (icon)
            {
                case DialogIcon.Asterisk:
                    return MessageBoxImage.Asterisk;

                case DialogIcon.Error:
                    return MessageBoxImage.Error;

                case DialogIcon.Exclamation:
                    return MessageBoxImage.Exclamation;

                case DialogIcon.Hand:
                    return MessageBoxImage.Hand;

                case DialogIcon.Information:
                    return MessageBoxImage.Information;

                case DialogIcon.None:
                    return MessageBoxImage.None;

                case DialogIcon.Question:
                    return MessageBoxImage.Question;

                case DialogIcon.Stop:
                    return MessageBoxImage.Stop;

                case DialogIcon.Warning:
                    return MessageBoxImage.Warning;
                    
                default:
                    return MessageBoxImage.None;
            }
        }

        /// <summary>
        /// Closing the box without a listed button, or any unexpected result, is reported as
        /// DialogResult.None.
        /// </summary>
        private DialogResult GetResult(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.Cancel:
                    return DialogResult.Cancel;

                case MessageBoxResult.No:
                    return DialogResult.No;

                case MessageBoxResult.OK:
                    return DialogResult.OK;

                case MessageBoxResult.Yes:
                    return DialogResult.Yes;

                case MessageBoxResult.None:
                default:
                    return DialogResult.None;
            }
        }
    }
}
