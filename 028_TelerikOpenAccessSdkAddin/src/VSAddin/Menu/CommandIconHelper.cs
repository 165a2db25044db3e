namespace Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu
{
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.CommandBars;
    using stdole;

    /// <summary>
    /// Turns a managed Bitmap into a menu icon, mapping its background color onto the menu color so
    /// the icon blends in.
    /// </summary>
    internal class CommandIconHelper
	{
        /// <summary>
        /// Sets the icon for a command bar button.
        /// </summary>
        public static void SetIcon(CommandBarButton control, Bitmap icon)
        {            
            SetControlPicture(control, icon);
        }

        /// <summary>
        /// Find the transparent color of the image.
        /// </summary>
        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            // Samples the four corners and returns the first color shared by two neighbours in the
            // order top-left/top-right, top-right/bottom-left, bottom-left/bottom-right; the
            // bitmap must be at least 1x1 or GetPixel throws.
            Color topleft = bitmap.GetPixel(0, 0);
            Color topright = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color bottomleft = bitmap.GetPixel(0, bitmap.Height - 1);
            Color bottomright = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);

            if (topleft == topright) 
                return topleft;
            if (topright == bottomleft) 
                return topright;
            if (bottomleft == bottomright) 
                return bottomleft;

            // We couldn't find an obvious one..
            return bottomright;
        }

        /// <summary>
        /// A transparent color for Visual Studio's menus.
        /// </summary>
        private static Color VS_MENUCOLOR = Color.FromArgb(236, 233, 216);

        /// <summary>
        /// Prepare the image for display in the menu.
        /// </summary>
        private static Bitmap PrepareImage(Bitmap image, Color transparentColor)
        {
            Bitmap bitmap = new Bitmap(image);

            // The output is always 16x16 with 24-bit color and no alpha channel, so transparency
            // can only be expressed through the menu color.
            Bitmap newBitmap = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // We have to do this, as Icon.ToBitmap don't keep the transparent parts.
            Color bitmapTransparentColor = Color.FromArgb(255, GuessTransparentColor(bitmap));

            for (int x = 0; x < newBitmap.Width; x++)
            {
                for (int y = 0; y < newBitmap.Height; y++)
                {
                    Color c = bitmapTransparentColor;

                    // A source smaller than 16x16 is padded with the guessed background color,
                    // which then becomes menu color; a larger source is cropped to its top-left
                    // 16x16 area.
                    if (x < bitmap.Width && y < bitmap.Height)
                        c = bitmap.GetPixel(x, y);

                    // Forces full opacity so that pixel colors from sources with alpha compare
                    // equal to the opaque menu color.
                    c = Color.FromArgb(255, c);

                    // Replace any native transparent colors with creative colors
                    if (c != bitmapTransparentColor)
                    {
                        newBitmap.SetPixel(x, y, c);
                    }
                    else if (transparentColor != bitmapTransparentColor && c == transparentColor)
                    {
                        // To avoid transparent pixels..
                        // Slightly change the color, to keep the illusion..
                        if (c.R > 0)
                        {
                            // An icon pixel that happens to equal the menu color is shifted by one
                            // red step, so it stays visible instead of blending into the
                            // background. For example, 236,233,216 becomes 235,233,216.
                            newBitmap.SetPixel(x, y, Color.FromArgb(c.R - 1, c.G, c.B));
                        }
                        else
                        {
                            newBitmap.SetPixel(x, y, Color.FromArgb(c.R + 1, c.G, c.B));
                        }
                    }
                    else
                    {
                        // Use Visual Studio's menu transparent color
                        newBitmap.SetPixel(x, y, transparentColor);
                    }
                }
            }

            return newBitmap;
        }

        /// <summary>
        /// Sets the icon of a command bar button.
        /// </summary>
        private static void SetControlPicture(CommandBarButton button, Bitmap icon)
        {
            // The icon is reworked before conversion, so the caller's bitmap is never modified.
            Bitmap bitmap = CommandIconHelper.PrepareImage(icon, VS_MENUCOLOR);
            button.Picture = CreatePictureDisp(bitmap);
        }

        /// <summary>
        ///  The retulting IPictureDisp is used to set the Picture property on a command in the command bar.
        /// </summary>
        private static StdPicture CreatePictureDisp(Image image)
        {
            return (StdPicture)ImageConverter.GetIPictureDispFromImage(image);
        }

        /// <summary>
        /// A helper for converting between .NET Image objects and OLE IPictureDisp instances.
        /// </summary>
        private class ImageConverter : AxHost
        {
            /// <summary>
            /// AxHost is derived from only to reach its protected static picture conversion; the
            /// constructor and its GUID are never used by this helper.
            /// </summary>
            internal ImageConverter() : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB")
            {
            }

            public static stdole.IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
            {
                return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
            }
        }
	}

}
