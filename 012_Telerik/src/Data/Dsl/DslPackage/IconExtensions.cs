/*
 * Converts a Windows Forms icon into a WPF image source through the icon's handle.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System.Drawing;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    internal static class IconExtensions
    {
        /// <summary>
        /// Null for a null icon, so the caller caches nothing.
        /// </summary>
        public static ImageSource GetImageSourceFromIcon(this Icon icon)
        {
            if (icon == null)
            {
                return null;
            }
            // An empty rect takes the whole icon, and empty size options keep its own size.
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
