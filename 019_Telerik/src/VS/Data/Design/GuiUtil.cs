/*
 * Provides helpers for Windows Forms menus and shell icons. The menu methods create either a
 * captioned item with a click handler or a "-" separator, append it to a ContextMenu or to any
 * menu item collection, and return the new item. The icon methods build a lookup name from a path,
 * ask the shell through SHGetFileInfo for the icon that matches the given file attributes, copy it
 * into a managed Icon and destroy the native handle. TemporaryFixMethod performs a similar lookup
 * through a second interop declaration and wraps the icon in an ImageList.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.IO;

namespace Telerik.VS.Data.Design
{
    internal static class GuiUtil
    {
        internal static readonly string ShellExecuteCmdEdit = "edit";
        internal static readonly string ShellExecuteCmdOpen = "open";

        #region AddContextMenuItem
        internal static MenuItem AddContextMenuItem(ContextMenu menu, bool enabled,
                string captionResource, EventHandler handler)
        {
            return AddContextMenuItem(menu.MenuItems, enabled, captionResource, handler);
        }

        internal static MenuItem AddContextMenuItem(Menu.MenuItemCollection menuItemList,
                bool enabled, string captionResource, EventHandler handler)
        {
            MenuItem miTmp;

            // No explicit text is passed, so the captionResource string itself becomes the menu
            // text and no lookup takes place.
            miTmp = CreateContextMenuItem(enabled, captionResource, null, handler);
            if (miTmp != null)
                menuItemList.Add(miTmp);

            return miTmp;
        }

        private static MenuItem CreateContextMenuItem(bool enabled,
            string captionResource, string captionText, EventHandler handler)
        {
            // An explicit, non-empty caption text takes precedence over the resource caption.
            string caption = (!string.IsNullOrEmpty(captionText)) ? captionText : captionResource;
            return new MenuItem(caption, handler) { Enabled = enabled };
        }

        #endregion // AddContextMenuItem

        internal static MenuItem AddContextMenuSeparator(ContextMenu menu)
        {
            return AddContextMenuSeparator(menu.MenuItems);
        }

        internal static MenuItem AddContextMenuSeparator(Menu.MenuItemCollection menuItemList)
        {
            MenuItem miTmp;

            // A caption of "-" makes Windows Forms draw the item as a separator line rather than
            // as a clickable entry.
            miTmp = new MenuItem("-");
            menuItemList.Add(miTmp);

            return miTmp;
        }

        internal static Icon GetSystemFolderIcon(string fileOrFolderName)
        {
            // The directory attribute, together with SHGFI_USEFILEATTRIBUTES in
            // GetSystemSmallImage, makes the shell return its generic folder icon for the name.
            return GetSystemSmallImage(fileOrFolderName, 0x10 /*FILE_ATTRIBUTE_DIRECTORY*/, false);
        }

        internal static Icon GetSystemFileIcon(string fileOrFolderName)
        {
            return GetSystemSmallImage(fileOrFolderName, 0x80 /*FILE_ATTRIBUTE_NORMAL*/, false);
        }

        /// <summary>
        /// Returns null for an empty name or a failed shell call. The caller owns the returned
        /// Icon.
        /// </summary>
        internal static Icon GetSystemSmallImage(string fileOrFolderName, int attributes, bool useLargeIcons)
        {
            if (string.IsNullOrEmpty(fileOrFolderName))
            {
                return null;
            }

            string fileFindName = null;

            // The lookup name is reduced so the shell answers by type. For example,
            // "C:\Temp\Model.RLINQ" becomes "*.rlinq", "C:\Temp\Makefile" becomes "makefile", and
            // "C:\Temp\" has no file name, so the whole path is used.
            fileFindName = Path.GetExtension(fileOrFolderName);
            if (!string.IsNullOrEmpty(fileFindName))
            {
                fileFindName = "*" + fileFindName.ToLowerInvariant();
            }
            else
            {
                fileFindName = Path.GetFileName(fileOrFolderName);
                if (!string.IsNullOrEmpty(fileFindName))
                {
                    fileFindName = fileFindName.ToLowerInvariant();
                }
                else
                {
                    fileFindName = fileOrFolderName;
                }
            }

            NativeMethods.ShFileInfo shFileInfo;
            IntPtr imageListHandle;
            NativeMethods.SHGFI flags;

            shFileInfo = new NativeMethods.ShFileInfo();
            shFileInfo.hIcon = IntPtr.Zero;
            shFileInfo.iIcon = 0;
            shFileInfo.dwAttributes = 0;
            shFileInfo.szDisplayName = String.Empty;
            shFileInfo.szTypeName = String.Empty;

            // With SHGFI_USEFILEATTRIBUTES, the shell uses the name and the passed attributes
            // instead of reading the item on disk, so the "*.ext" pattern works for files that do
            // not exist.
            flags = NativeMethods.SHGFI.SHGFI_USEFILEATTRIBUTES |
                    (useLargeIcons ? NativeMethods.SHGFI.SHGFI_LARGEICON : NativeMethods.SHGFI.SHGFI_SMALLICON) |
                    NativeMethods.SHGFI.SHGFI_TYPENAME |
                    NativeMethods.SHGFI.SHGFI_ICON;

            imageListHandle = NativeMethods.SHGetFileInfo(fileFindName, attributes, ref shFileInfo,
                        Marshal.SizeOf(shFileInfo), (int)flags);

            // A zero result means the shell call failed, so no icon is read from the structure.
            if (imageListHandle == IntPtr.Zero)
                return null;

            Icon icon = null;
            if (shFileInfo.hIcon != IntPtr.Zero)
            {
                // Icon.FromHandle does not take ownership of the handle, so the icon is cloned
                // into a managed copy first, and only then is the native handle destroyed to avoid
                // leaking it.
                icon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();

                NativeMethods.DestroyIcon(shFileInfo.hIcon);
            }

            return icon;
        }

        public static ImageList TemporaryFixMethod(string fName)
        {
            ImageList myImageList = new ImageList();

            SHFILEINFO shinfo = new SHFILEINFO();

            // Unlike GetSystemSmallImage, no SHGFI_USEFILEATTRIBUTES flag is passed, so the shell
            // looks up the actual path given in fName.
            Win32.SHGetFileInfo(fName, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo),
                Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);

            // If no icon is found, the caller gets an empty ImageList rather than null.
            if (shinfo.hIcon == IntPtr.Zero)
                return myImageList;

            Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();

            NativeMethods.DestroyIcon(shinfo.hIcon);

            myImageList.Images.Add(icon);

            return myImageList;
        }

        /// <summary>
        /// A second, self-contained declaration of SHGetFileInfo with unsigned parameters and its
        /// own flag constants, used only by TemporaryFixMethod.
        /// </summary>
        public class Win32
        {
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_LARGEICON = 0x0;
            public const uint SHGFI_SMALLICON = 0x1;

            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);
        }

        /// <summary>
        /// The fields follow the native SHFILEINFO layout. The two strings are marshaled as fixed
        /// inline buffers of 260 and 80 characters, so Marshal.SizeOf reports the size that the
        /// shell expects.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
    }
}
