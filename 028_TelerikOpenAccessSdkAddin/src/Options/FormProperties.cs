using System;
using System.Windows.Forms;
using System.Drawing;

namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    /// <summary>
    /// The form taking care that the size is updated properly.
    /// </summary>
    internal class FormProperties
    {
        /// <summary>
        /// Values live only in this object, so bounds carry over between showings of the same form
        /// only while this instance exists.
        /// </summary>
        private Boolean valuesStored = false;
        private Form form;
        private Size size;
        private Size defaultSize;
        private Point location;

        private FormWindowState state;

        /// <summary>
        /// The default size of the form.
        /// </summary>
        public Size DefaultSize
        {
            get { return defaultSize; }
            set { defaultSize = value; }
        }

        /// <summary>
        /// Takes care that the size is updated properly at opening and closing.
        /// </summary>
        /// <param name="_form">The form.</param>
        public void Init(Form _form)
        {
            form = _form;
            // The size at Init becomes the size used on the first load, unless DefaultSize is
            // changed before then.
            defaultSize = form.Size;

            form.Load += new EventHandler(Form1_Load);
            form.FormClosing += new FormClosingEventHandler(Form1_FormClosing);
        }



        private void Form1_Load(object sender, EventArgs e)
        {
            if (valuesStored)
            {
                form.Size = size;
                form.Location = location;
                form.WindowState = state;
            }
            else
            {
                form.Size = defaultSize;
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the form is closed maximized or minimized, RestoreBounds keeps the normal size
            // and position, and the saved state brings the maximized or minimized window back on
            // the next load.
            state = form.WindowState;
            if (state == FormWindowState.Normal)
            {
                size = form.Size;
                location = form.Location;
            }
            else
            {
                size = form.RestoreBounds.Size;
                location = form.RestoreBounds.Location;
            }

            valuesStored = true;
        }
    }
}
