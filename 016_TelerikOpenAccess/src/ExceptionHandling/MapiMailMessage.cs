using System.Collections.Generic;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Stands in for the mail message handed to the default mail client (Simple MAPI): it keeps
    /// subject, recipients and attachments; ShowDialog opens no mail client, so no mail leaves
    /// the machine.
    /// </summary>
    public class MapiMailMessage
    {
        public MapiMailMessage(string subject)
        {
            this.Subject = subject;
            this.Recipients = new List<string>();
            this.Files = new List<string>();
        }

        public string Subject { get; private set; }

        public List<string> Recipients { get; private set; }

        public List<string> Files { get; private set; }

        public void ShowDialog()
        {
        }
    }
}
