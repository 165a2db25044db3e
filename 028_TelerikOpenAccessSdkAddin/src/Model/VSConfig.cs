/*
 * Reads and rewrites an XML file belonging to a project item through the open Visual Studio editor
 * buffer rather than the file on disk. Load opens the item and parses the buffer's full text into
 * an XmlDocument. Update serializes a document back into the buffer, and Save writes the buffer to
 * disk only when it is dirty, so Update must precede Save for edits to reach the file.
 */
using System;
using EnvDTE;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.IO;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    class VSConfig
    {
        EnvDTE.ProjectItem config = null;

        internal VSConfig(EnvDTE.ProjectItem config)
        {
            this.config = config;
        }

        public void Update(XmlDocument doc)
        {
            config.Open(Constants.vsViewKindPrimary);
            TextDocument textDoc = (TextDocument)config.Document.Object("TextDocument");
	        EditPoint point = textDoc.StartPoint.CreateEditPoint();
	        EditPoint editPoint = textDoc.EndPoint.CreateEditPoint();

            StringBuilder builder = new StringBuilder(16384);
            StringWriter writer = new StringWriter(builder);
            doc.Save(writer);
            //The following is a hack - it changes the encoding in the text to something different, but the file itself is ok. Revert to the previous behavior.
            builder.Replace(" encoding=\"utf-16\"", "");
	        // Replacing from the start point to the end point swaps the whole buffer in one edit;
	        // option 0 applies no reformatting.
	        point.ReplaceText(editPoint, builder.ToString(), 0);
        }

        public void Save()
        {
            if (config.IsDirty)
            {
                config.Save("");
            }
        }

        public XmlDocument Load()
        {
            config.Open(Constants.vsViewKindPrimary);
            TextDocument textDoc = (TextDocument)config.Document.Object("TextDocument");
            EditPoint editPoint = textDoc.StartPoint.CreateEditPoint();
	        string text = editPoint.GetText(textDoc.EndPoint);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }
    }
}
