/*
 * Measures how wide a string draws, trimming the padding that Graphics.MeasureString adds. The
 * string plus a trailing bar is drawn into a 32-pixel-wide, one-row bitmap, placed so that its
 * measured width ends at the right edge. The loop then scans back from the right edge for the
 * first black pixel and shrinks the width by one for each column scanned.
 */
namespace Telerik.VS.Data.Design.CommonHelpers
{
    using System.Drawing;

    using Font = System.Drawing.Font;

    public class StringTools
    {
        private StringTools()
        {         
        }

        public static SizeF MeasureDisplayString(Graphics graphics, string text, Font font)
        {
            const int width = 32;
            Bitmap bitmap = new Bitmap(width, 1, graphics);
            SizeF stringSizef = graphics.MeasureString(text, font);
            Graphics bitmapGraphics = Graphics.FromImage(bitmap);
            int shiftedSize = (int)stringSizef.Width;
            if (bitmapGraphics != null)
            {
                bitmapGraphics.Clear(Color.White);
                bitmapGraphics.DrawString(text + "|", font, System.Drawing.Brushes.Black, width - shiftedSize, 
                    -font.Height / 2);
                for (int x = width - 1; x >= 0; x--)
                {
                    // The decrement also happens for the column where the scan stops. With a
                    // measured width of 50.7 and the first black pixel at x=28, columns 31 to 28
                    // give four steps and a result of 46. With no black pixel, all 32 columns are
                    // subtracted.
                    shiftedSize--;
                    if (bitmap.GetPixel(x, 0).R == 0)
                    {
                        break;
                    }
                }

                bitmapGraphics.Dispose();
            }

            bitmap.Dispose();
            return new SizeF(shiftedSize, stringSizef.Height);
        }

        /// <summary>
        /// The width is truncated to an integer.
        /// </summary>
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            return (int)StringTools.MeasureDisplayString(graphics, text, font).Width;
        }
    }
}
