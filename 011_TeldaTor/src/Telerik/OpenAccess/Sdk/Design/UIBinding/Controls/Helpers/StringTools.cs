/*
 * Returns a string's rendered width, correcting MeasureString by finding where a bar drawn after
 * the text actually falls.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.Helpers
{
	public class StringTools
	{
		private StringTools()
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
				// Placing the text at 32 minus its measured width puts its end at the right edge
				// of the 32-pixel strip, with the row cutting through the glyphs.
				bmpGraphics.DrawString(text + "|", font, Brushes.Black, 32- width ,-font.Height/2);
			   
				// Scans leftward and counts columns until the first dark pixel, including that
				// one: measured 40 with the bar at column 30 yields 38.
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
