/*
 * Provides error-handling UI services and string persistence of objects. A save-file dialog is
 * created once and reused. A factory builds a message-with-link window by wiring a new view to its
 * view model. A helper turns a binary-serializable object into a length-prefixed Base64 string and
 * back. Serializing and deserializing work as a pair, since reading checks the prefix against the
 * decoded byte count before any object is read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// This class implements the interface ISaveFileDialogService.
    /// Provides access to a save file dialog.
    /// </summary>
    public class SaveFileDialogService : ISaveFileDialogService
    {

        /// <summary>
        /// Created on the first Show and reused afterwards, so properties such as FileName stay set
        /// between calls.
        /// </summary>
        private Microsoft.Win32.SaveFileDialog dialog = null;

        #region ISaveFileDialogService Members

        public string Show(System.Windows.Window parent, string defaultExtension, string filter)
        {
            if (this.dialog == null)
            {
                this.dialog = new Microsoft.Win32.SaveFileDialog();
            }

            this.dialog.DefaultExt = ".xml";
            this.dialog.Filter = "Xml files (.xml)|*.xml";
            // ShowDialog returns a nullable bool, and only true means the user confirmed.
            // Cancelling makes this method return null.
            if (this.dialog.ShowDialog(parent) == true)
            {
                return this.dialog.FileName;
            }
            else
            {
                return null;
            }

        }

        #endregion

    }

    public class MessageBoxWithLinkViewFactory : IMessageBoxWithLinkViewFactory
    {
        #region IMessageBoxWithLinkViewFactory Members

        public Telerik.OpenAccess.Common.UI.IWindow CreateWindow(IServiceProvider serviceProvider, string title, string message, string linkTitle, string linkTargetUrl)
        {
            MessageBoxWithLinkView messageView = new MessageBoxWithLinkView();
            // The view model receives the view in its constructor and is then filled by the object
            // initializer. Only the view is returned, as the window to show.
            MessageBoxWithLinkViewModel viewModel = new MessageBoxWithLinkViewModel(messageView)
            {
                ServiceProvider = serviceProvider,
                Title = title,
                MessageText = message,
                LinkTitle = linkTitle,
                TargetUrl = linkTargetUrl

            };

            return viewModel.View;
        }

        #endregion
    }

 /// <summary>
    /// Provides means for serialization of string content.  
    /// </summary>
    public class StringPersistenceUtility
    {
        /// <summary>
        /// Separates the number of serialized bytes from the Base64 content. 
        /// </summary>
        /// <remarks>
        /// The string format becomes: length + charSeparator + Base64-content
        /// </remarks>
        private static readonly char BytesCountAndContentSeparator = ':';

        /// <summary>
        /// Serializes a fine grain object.
        /// </summary>
        /// <param name="obj">
        /// Instance of a type, which supports binary serialization. 
        /// </param>
        public static string SerializeToBase64(object obj)
        {
            // Null becomes an empty string, which DeserializeFromBase64 turns back into null.
            if (obj == null)
            {
                return string.Empty;
            }

            byte[] memoryContent = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, obj);
                long size = memoryStream.Length;
                memoryContent = memoryStream.GetBuffer();
            }

            // The output is the decimal byte count, the separator and the Base64 payload. For
            // example, a three-byte buffer {1, 2, 3} gives "3:AQID".
            string result = Convert.ToBase64String(memoryContent, 0, memoryContent.Length, Base64FormattingOptions.None);
            return string.Format("{0}{1}{2}", memoryContent.Length, BytesCountAndContentSeparator.ToString(), result);
        }

        public static object DeserializeFromBase64(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            int separationIndex = str.IndexOf(BytesCountAndContentSeparator);
            // Rejects a missing separator, an empty count before it, or nothing after it. Both
            // ":AQID" and "3:" return null.
            if (separationIndex <= 0 || separationIndex >= str.Length - 1)
            {
                return null;
            }

            string bytesCountStr = str.Substring(0, separationIndex);
            int bytesCount = 0;
            if (!Int32.TryParse(bytesCountStr, out bytesCount))
            {
                return null;
            }

            string content = str.Substring(separationIndex + 1);

            // Text that is not valid Base64 makes Convert.FromBase64String throw FormatException
            // instead of returning null.
            byte[] memoryContent = Convert.FromBase64String(content);

            // A count that differs from the decoded length returns null. For example, "4:AQID"
            // decodes to three bytes and is rejected.
            if (bytesCount != memoryContent.Length)
            {
                return null;
            }

            object result = null;
            using (MemoryStream memoryStream = new MemoryStream(memoryContent, 0, bytesCount))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                result = formatter.Deserialize(memoryStream);
            }

            return result;
        }
    }
    
}
