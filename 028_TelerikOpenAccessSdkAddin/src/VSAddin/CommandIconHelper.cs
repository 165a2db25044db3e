/*
 * Shrinks a bitmap to a 16x16 icon and turns it into a COM picture for a Visual Studio command bar
 * button. PrepareImage copies the image and replaces its guessed background colour with
 * VS_MENUCOLOR, which acts as the transparency colour. CreatePictureDisp then wraps the result
 * through the AxHost-derived ImageConverter. SetIcon assigns the picture to a button, and
 * ConvertToPicture returns it as an object.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
    using System.Drawing;
    using Microsoft.VisualStudio.CommandBars;

    class CommandIconHelper
    {
        public static void SetIcon(CommandBarButton control, Bitmap icon)
        {
            SetControlPicture(control, icon);
        }

        public static object ConvertToPicture(Bitmap bitmap)
        {
            Bitmap image = PrepareImage(bitmap, VS_MENUCOLOR);
            return CreatePictureDisp(image);
        }

        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            Color topleft = bitmap.GetPixel(0, 0);
            Color topright = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color bottomleft = bitmap.GetPixel(0, bitmap.Height - 1);
            Color bottomright = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);
            // Returns the first colour that two neighbouring corners share. For example, if
            // top-left differs from top-right but top-right equals bottom-left, top-right wins. If
            // no pair matches, bottom-right is used.
            if (topleft == topright)
                return topleft;
            else if (topright == bottomleft)
                return topright;
            else if (bottomleft == bottomright)
                return bottomleft;
            else
                return bottomright;
        }

        private static Bitmap PrepareImage(Bitmap image, Color transparentColor)
        {
            Bitmap bigImage = new Bitmap(image);
            // The 24-bit format has no alpha channel, so transparency has to be marked by a key
            // colour. Sources larger than 16x16 are cropped to their top-left corner.
            Bitmap littleImage = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Alpha is forced to 255 so the per-pixel comparisons below, which also force alpha,
            // can match.
            Color guessedTransparentColor = Color.FromArgb(255, GuessTransparentColor(bigImage));
            for (int x = 0; x < littleImage.Width; x++)
            {
                for (int y = 0; y < littleImage.Height; y++)
                {
                    Color color = guessedTransparentColor;
                    // Where the source is smaller than 16x16, the missing pixels take the
                    // background colour and so end up transparent.
                    if (x < bigImage.Width && y < bigImage.Height)
                        color = bigImage.GetPixel(x, y);
                    color = Color.FromArgb(255, color);
                    if (color != guessedTransparentColor)
                        littleImage.SetPixel(x, y, color);
                    else
                        if ((transparentColor != guessedTransparentColor) && (color == transparentColor))
                        {
                            // A real pixel that already equals the menu colour would be shown as
                            // transparent. Moving red by one keeps it visible, so (236,233,216)
                            // becomes (235,233,216).
                            if (color.R > 0)
                                littleImage.SetPixel(x, y, Color.FromArgb(color.R - 1, color.G, color.B));
                            else
                                littleImage.SetPixel(x, y, Color.FromArgb(color.R + 1, color.G, color.B));
                        }
                        else
                            littleImage.SetPixel(x, y, transparentColor);
                }
            }
            return littleImage;
        }

        private static Color VS_MENUCOLOR = Color.FromArgb(236, 233, 216);

        private static void SetControlPicture(CommandBarButton button, Bitmap icon)
        {
            Bitmap image = PrepareImage(icon, VS_MENUCOLOR);
            ((_CommandBarButton)button).Picture = (stdole.StdPicture)CreatePictureDisp(image);
        }

        private static stdole.StdPicture CreatePictureDisp(Image image)
        {
            return (stdole.StdPicture)CommandIconHelper.ImageConverter.GetIPictureDispFromImage(image);
        }

        // This class allows you to convert an Image to an IPictureDisp.
        internal class ImageConverter : AxHost
        {
            internal ImageConverter()
                : base("52D64AAC-29C1-CAC8-BB3A-115F0D3D77CB")
            {
                // This prevents the object from being instantiated by classes other than this converter.
            }


            // This method is used to convert a bitmap to an IPictureDisp object.
            public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
            {
                // AxHost.GetIPictureDispFromPicture is protected, so it can only be reached from a
                // subclass like this one.
                stdole.IPictureDisp retVal = (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
                return retVal;
            }
        }
    }
}
