/*
 * Declares the Win32 calls, flag values and struct layout used to ask the shell for a file type's
 * icon and type name, and to release that icon afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The shell and user32 calls GuiUtil makes to get the system icon of a file type.
    /// </summary>
    internal static class NativeMethods
    {
        internal const int WM_SYSCOLORCHANGE = 0x15;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [Flags]
        internal enum SHGFI
        {
            SHGFI_ICON = 0x100,
            SHGFI_TYPENAME = 0x400,
            /// <summary>
            /// SHGFI_LARGEICON is zero, so OR-ing it in changes nothing; the large icon is what
            /// comes back whenever SHGFI_SMALLICON is not set.
            /// </summary>
            SHGFI_LARGEICON = 0x0,
            SHGFI_SMALLICON = 0x1,
            /// <summary>
            /// With this flag the shell works from the attributes passed in rather than from the
            /// file, so the path need not exist.
            /// </summary>
            SHGFI_USEFILEATTRIBUTES = 0x10,
        }

        /// <summary>
        /// Sequential layout keeps the native field order, and Auto charset matches the string
        /// width of the Auto-bound SHGetFileInfo; both strings are fixed inline buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct ShFileInfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// cbFileInfo must be the marshalled size of ShFileInfo; with SHGFI_ICON the returned hIcon
        /// belongs to the caller and must be passed to DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref ShFileInfo psfi, int cbFileInfo, int uFlags);

        [DllImport("user32.dll")]
        internal static extern bool DestroyIcon(IntPtr hIcon);
    }
}
