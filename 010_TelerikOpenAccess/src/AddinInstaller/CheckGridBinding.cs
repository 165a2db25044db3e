/*
 * One row of the check grid, whose columns bind to Info, ImagePos and Value by property name.
 * ImagePos turns Status into an icon.
 */
using System.Drawing;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
    internal class CheckGridBinding
    {
        public string Info { get; set; }

        public bool Status { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Both bitmaps load from embedded resources on first access into static fields shared by
        /// all rows, with magenta made transparent. A false Status returns the failure image.
        /// </summary>
        public Image ImagePos
        {
            get
            {
                if (failure == null)
                {
                    Stream fileStream = typeof(CheckGridBinding).Assembly.GetManifestResourceStream("Telerik.OpenAccess.AddinInstaller.Resources.Critical.bmp");
                    failure = new Bitmap(fileStream);
                    failure.MakeTransparent(Color.Magenta);
                }
                if (ok == null)
                {
                    Stream fileStream = typeof(CheckGridBinding).Assembly.GetManifestResourceStream("Telerik.OpenAccess.AddinInstaller.Resources.OK.bmp");
                    ok = new Bitmap(fileStream);
                    ok.MakeTransparent(Color.Magenta);
                }
                if (Status == false)
                {
                    return failure;
                }
                return ok;
            }
        }

        private static Bitmap ok;
        private static Bitmap failure;
    }
}
