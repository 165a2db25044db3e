/*
 * Merges template data into text by writing into an in-memory stream and decoding its bytes as
 * UTF-8.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TeldaTor.DataObjects.tools.workbench.template
{
    public class TemplateUtils
    {
        public static String templateMerge(Control component, String templateDir, String templateDescr, IDictionary data)
        {
            MemoryStream ms = new MemoryStream();
            templateMerge(component, templateDir, templateDescr, data, ms);
            // ToArray copies all bytes written, whatever the current stream position.
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static void templateMerge(Control component, String templateDir, String templateDescr, IDictionary data, Stream outputStream)
        {
        }
    }
}
