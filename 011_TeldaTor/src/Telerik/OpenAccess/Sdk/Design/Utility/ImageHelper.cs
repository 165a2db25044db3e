/*
 * Loads embedded resources from the executing assembly by partial name and wraps them as a stream,
 * Icon, Bitmap or ImageList. Lookups that fail give null instead of throwing, and GetImageList
 * puts a blank bitmap in place of each missing image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Telerik.OpenAccess.Sdk.Design.Utility
{
    public class ImageHelper
    {
        public ImageHelper()
        {
        }

        public static Stream GetResource(string name)
        {
			try
			{
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				Stream found = null;

				string[] names = myAssembly.GetManifestResourceNames();
				foreach (string s in names)
				{
					// The match is an ordinal substring test and the first hit in manifest order
					// wins, so "Open.bmp" also matches a resource named "Images.ReOpen.bmp" if
					// that one is listed first.
					if (s.IndexOf(name, StringComparison.Ordinal) >= 0)
					{
						found = myAssembly.GetManifestResourceStream(s);
						if (found != null)
							return found;
					}
				}
			}
			catch (Exception)
			{
			}
            // Reached when no resource name matches or when any exception was swallowed above.
            return null;
        }

        public static Icon GetIcon(string name)
        {
            Icon icon = null;

            // A null stream leaves icon null, so callers must handle null.
            Stream s = GetResource(name);

            if (s != null)
                icon = new Icon(s);

            return icon;
        }

        public static Bitmap GetBitmap(string name)
        {
            Bitmap bitmap = null;

            Stream s = GetResource(name);

            if (s != null)
                bitmap = new Bitmap(s);

            return bitmap;
        }

        /// <summary>
        /// One 16x16 slot per AddinDefs.ImageIndexes value, looked up by its name; a slot whose
        /// resource is missing stays blank, so the indexes keep their places.
        /// </summary>
        public static System.Windows.Forms.ImageList GetImageList()
        {
            System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
            // The bound is inclusive, so list index i lines up with enum value i up to HeaderFile.
            for (int i = 0; i <= (int)Core.AddinDefs.ImageIndexes.HeaderFile; i++)
            {
                list.Images.Add(GetBitmap(Enum.GetName(typeof(Core.AddinDefs.ImageIndexes), i) + ".bmp") ?? new Bitmap(16, 16));
            }
            return list;
        }
    }


}
