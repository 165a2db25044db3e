/*
 * Supplies the product icon and a fixed set of 16x16 menu bitmaps loaded from embedded resources
 * located through the ProductImages type. The Image enum numbers the bitmaps, and that number is
 * the slot in a lazily filled array. GetImageList copies the same sequence into one shared
 * ImageList, so an Image value cast to int is also an image-list index. ImageIndex reuses those
 * numbers for toolbar slots. All caches are static and are filled on first use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Images
{
    public class ProductImages
    {
        /// <summary>
        /// Member order is the index into both the bitmap array and the image list. MaxBitmap is
        /// the count (33), not an image. A new image therefore goes before MaxBitmap and needs its
        /// own load line in GetBitmap.
        /// </summary>
        public enum Image
        {
            Generic, Forward, Reverse,
            FetchPlanBrowser, OQLBrowser, Check,
            Options, Connection, Backend,
            Update, DataForm, ContextProvider,
            CreateDB, UpdateDB, HelpGettingStarted,
            HelpAddin, HelpQuestionMark, HelpAPI,
            HelpOQL, About, Fix,
            Ok, Attention, Error,
            Refresh, Merge, SQL,
            Model, Save, QueryResult,
            Load, Profiler, ClassViewNote, MaxBitmap
        };

        /// <summary>Toolbar slots in the list of GetImageList, named by the reverse mapping form.</summary>
        public enum ImageIndex
        {
            /// <summary>
            /// Each value equals the matching Image member, so it is also that image's position in
            /// GetImageList; for example, Reload equals Refresh, which is 24.
            /// </summary>
            Merge = Image.Merge, Options = Image.Options, Reload = Image.Refresh, Help = Image.HelpQuestionMark
        };

        static private Icon icon = null;
        static private Bitmap[] allBitmaps = null;

        static ImageList imageList = null;

        /// <summary>
        /// Loaded once. If loading throws, null is returned and the next read tries again.
        /// </summary>
        public static Icon Icon
        {
            get
            {
                try
                {
                    if (icon == null)
                    {
                        icon = new Icon(typeof(ProductImages), "OpenAccess.ico"); 
                    }
                }
                catch (Exception)
                {

                }
                return icon;
            }
        }

        /// <summary>
        /// pos must be below MaxBitmap. The final index sits outside the try, so passing MaxBitmap
        /// itself throws IndexOutOfRangeException.
        /// </summary>
        public static Bitmap GetBitmap(Image pos)
        {
            try
            {
                if (allBitmaps == null)
                {
                    // Every bitmap is loaded on the first call. Some slots share a resource
                    // (Update and Refresh, OQLBrowser and HelpOQL), but each slot gets its own
                    // Bitmap.
                    allBitmaps = new Bitmap[(int)Image.MaxBitmap];
                    allBitmaps[(int)Image.Generic] = new Bitmap(typeof(ProductImages), "OpenAccess16x16.bmp");
                    allBitmaps[(int)Image.Forward] = new Bitmap(typeof(ProductImages), "foreward mapping menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Reverse] = new Bitmap(typeof(ProductImages), "reverse mapping menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.FetchPlanBrowser] = new Bitmap(typeof(ProductImages), "fetch plan browser menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.OQLBrowser] = new Bitmap(typeof(ProductImages), "oql menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Check] = new Bitmap(typeof(ProductImages), "check menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Options] = new Bitmap(typeof(ProductImages), "options menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Connection] = new Bitmap(typeof(ProductImages), "connection settings menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Backend] = new Bitmap(typeof(ProductImages), "configuration menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Update] = new Bitmap(typeof(ProductImages), "reload menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.DataForm] = new Bitmap(typeof(ProductImages), "add data form menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.ContextProvider] = new Bitmap(typeof(ProductImages), "add context provider menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.CreateDB] = new Bitmap(typeof(ProductImages), "db create menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.UpdateDB] = new Bitmap(typeof(ProductImages), "db update menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.HelpGettingStarted] = new Bitmap(typeof(ProductImages), "getting started menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.HelpAddin] = new Bitmap(typeof(ProductImages), "visual studio addinmenu icons 16x16px.BMP");
                    allBitmaps[(int)Image.HelpQuestionMark] = new Bitmap(typeof(ProductImages), "help menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.HelpAPI] = new Bitmap(typeof(ProductImages), "api menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.HelpOQL] = new Bitmap(typeof(ProductImages), "oql menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.About] = new Bitmap(typeof(ProductImages), "about menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Fix] = new Bitmap(typeof(ProductImages), "fix menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Ok] = new Bitmap(typeof(ProductImages), "ok menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Attention] = new Bitmap(typeof(ProductImages), "attention menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Error] = new Bitmap(typeof(ProductImages), "error menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Refresh] = new Bitmap(typeof(ProductImages), "reload menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Merge] = new Bitmap(typeof(ProductImages), "merge menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.SQL] = new Bitmap(typeof(ProductImages), "show sql menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Model] = new Bitmap(typeof(ProductImages), "show classes menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Save] = new Bitmap(typeof(ProductImages), "save menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.QueryResult] = new Bitmap(typeof(ProductImages), "show results menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Load] = new Bitmap(typeof(ProductImages), "open menu icons 16x16px.BMP");
                    allBitmaps[(int)Image.Profiler] = new Bitmap(typeof(ProductImages), "profiler 16x16px.BMP");
                    allBitmaps[(int)Image.ClassViewNote] = new Bitmap(typeof(ProductImages), "class view note 16x16px.BMP");

                }
            }
            catch (Exception)
            {
                // A single failed load discards the partly filled array. This call then returns
                // null, and the next call retries the whole set.
                allBitmaps = null;
            }
            return allBitmaps == null ? null : allBitmaps[(int)pos];
        }

        /// <summary>
        /// Built once, with one image per Image value in order. A missing bitmap is replaced by a
        /// blank 16x16 one so that later indices stay aligned. A list built after a load failure
        /// keeps its blanks, since it is never rebuilt.
        /// </summary>
        public static ImageList GetImageList()
        {
            if (imageList == null)
            {
                imageList = new ImageList();
                for (int i = 0; i < (int)Image.MaxBitmap; i++)
                {
                    imageList.Images.Add((System.Drawing.Image)GetBitmap((Image)i) ?? new Bitmap(16, 16));
                }

            } 

            return imageList;
        }
    }
}
