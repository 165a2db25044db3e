/*
 * Measures how wide a string actually renders, trimming the trailing slack left by
 * Graphics.MeasureString through a pixel probe on a small bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls
{
	public class HelperTools
	{
		private HelperTools()
		{
		}

		public static SizeF MeasureDisplayString(Graphics graphics, string text, Font font)
		{   
			Bitmap bmp = new Bitmap(32, 1, graphics);
			SizeF oSize = graphics.MeasureString(text,font);
			int width = (int)oSize.Width;
			Graphics bmpGraphics = Graphics.FromImage(bmp);
			if (bmpGraphics != null)
			{
				bmpGraphics.Clear(Color.White);
				// The text plus a bar is drawn so that its measured end lands at the bitmap's
				// right edge, and the negative y offset makes the single pixel row cross the bar.
				bmpGraphics.DrawString(text + "|", font, Brushes.Black, 32- width ,-font.Height/2);
			   
				// Width drops by one for each column scanned up to and including the first dark
				// one: measured 40 with the bar at column 29 gives 37.
				for(int i = 31; i>=0;i--)
				{
					width--;
					if(bmp.GetPixel(i, 0).R == 0)
					{
						break;
					}
				}
				bmpGraphics.Dispose();
			}
			bmp.Dispose();
			return new SizeF(width,oSize.Height);
		}

		public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
		{
			return (int)MeasureDisplayString(graphics, text, font).Width;
		}
	}
}
