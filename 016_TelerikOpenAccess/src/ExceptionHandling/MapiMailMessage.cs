/*
 * Builds a Simple MAPI message in unmanaged memory and passes it to MAPISendMail, which opens the
 * compose window of the default mail client. ShowDialog lays out the recipients and attachments as
 * contiguous native struct arrays through ToBlock. It records every allocated block in a list and
 * frees them all in a finally block, whether the call succeeds, fails or throws. Subject,
 * Recipients and Files are the only inputs; the lists can be filled freely before ShowDialog and
 * are only read during it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// A mail message handed to the default mail client through Simple MAPI (MAPISendMail): the
    /// client opens its compose window with the subject, the recipients and the attached files.
    /// Where the system has no MAPI library, or the client refuses the message, ShowDialog throws.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Values from the Simple MAPI standard: MAPI_TO marks a primary recipient, and
        /// MAPI_USER_ABORT is the result code returned when the user cancels.
        /// </summary>
        private const int MAPI_TO = 1;
        private const int MAPI_LOGON_UI = 0x1;
        /// <summary>
        /// Combined with MAPI_LOGON_UI into flags 0x9: the client shows its compose dialog and may
        /// ask the user to log on.
        /// </summary>
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_USER_ABORT = 1;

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
            MapiMessage message = new MapiMessage();
            message.Subject = this.Subject;
            // Collects every unmanaged block so the finally below can free them, including one
            // allocated before an exception.
            List<IntPtr> blocks = new List<IntPtr>();
            try
            {
                message.RecipientCount = this.Recipients.Count;
                // The address type prefix "SMTP:" follows the MAPI form for addresses; the bare
                // address is used as the display name.
                message.Recipients = ToBlock(this.Recipients, address => new MapiRecipDesc { RecipientClass = MAPI_TO, Name = address, Address = "SMTP:" + address }, blocks);
                message.FileCount = this.Files.Count;
                // Position -1 tells MAPI not to place the attachment in the body text, and
                // FileName gives the name shown for the attachment.
                message.Files = ToBlock(this.Files, path => new MapiFileDesc { Position = -1, PathName = path, FileName = System.IO.Path.GetFileName(path) }, blocks);

                // MapiMessage is a class, so it is marshalled as a pointer to its fields, which is
                // the form MAPISendMail expects.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // Zero means success; a cancel by the user is also accepted, so closing the
                // compose window without sending raises no error.
                if (result != 0 && result != MAPI_USER_ABORT)
                {
                    throw new InvalidOperationException(string.Format("The mail client refused the message (MAPI error {0}).", result));
                }
            }
            finally
            {
                foreach (IntPtr block in blocks)
                {
                    Marshal.FreeHGlobal(block);
                }
            }
        }

        /// <summary>
        /// Returns IntPtr.Zero for an empty list, which MAPI accepts together with a count of zero.
        /// </summary>
        private static IntPtr ToBlock<T>(List<string> values, Func<string, T> create, List<IntPtr> blocks) where T : struct
        {
            if (values.Count == 0)
            {
                return IntPtr.Zero;
            }

            // The size comes from Marshal.SizeOf, so it follows the pointer width of the process;
            // for example, each MapiRecipDesc takes 24 bytes in a 32-bit process, so two
            // recipients take 48 bytes and the second starts at offset 24.
            int size = Marshal.SizeOf(typeof(T));
            IntPtr block = Marshal.AllocHGlobal(size * values.Count);
            // The block is recorded before any element is written, so it is still freed if
            // creating or writing an element throws.
            blocks.Add(block);
            for (int i = 0; i < values.Count; i++)
            {
                // The address is computed through ToInt64 so the offset isn't cut short in a
                // 64-bit process.
                Marshal.StructureToPtr(create(values[i]), new IntPtr(block.ToInt64() + i * size), false);
            }

            return block;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// The field order and types must match the native Simple MAPI message struct exactly;
        /// moving or retyping a field would shift every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipientCount;
            public IntPtr Recipients;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipientClass;
            public string Name;
            public string Address;
            public int EntryIdSize;
            public IntPtr EntryId;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }
    }
}
