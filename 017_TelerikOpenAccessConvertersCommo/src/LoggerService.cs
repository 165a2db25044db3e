/*
 * Collects an upgrade report in memory and writes it out as an XML file. The LogEvent,
 * LogProperty, LogManualAction and LogError methods only append to the one UpgradeLog object
 * created in the constructor, and nothing is written until SaveLog runs. SaveLog builds a document
 * from the current contents, starting with a processing instruction that a subclass supplies. It
 * saves the document and then calls the subclass's DeployResources with the same file name, so
 * resources are placed only after the log exists.
 */
namespace Telerik.OpenAccess.Converters.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Linq;

    public abstract partial class LoggerService : ILoggerService
    {
        /// <summary>
        /// These names are written into the XML. Despite the suffix, most of these constants name
        /// elements rather than attributes, and Message is used both as an attribute and as an
        /// element.
        /// </summary>
        private const string EventTypeAttribute = "EventType";

        private const string SourceTypeAttribute = "SourceType";

        private const string SourceItemAttribute = "SourceItem";

        private const string MessageAttribute = "Message";

        private const string UpgradeLogAttribute = "UpgradeLog";

        private const string PropertiesAttribute = "Properties";

        private const string EventsAttribute = "Events";

        private const string ManualActionsAttribute = "ManualActions";

        private const string ManualActionAttribute = "ManualAction";

        private const string EventAttribute = "Event";

        private const string PropertyAttribute = "Property";

        private const string NameAttribute = "Name";

        private const string ValueAttribute = "Value";

        private const string ErrorsAttribute = "Errors";

        private const string ErrorAttribute = "Error";

        protected const string ProcessingInstructionTarget = "xml-stylesheet";

        /// <summary>
        /// The two placeholders are joined by a slash inside href; for example, "Resources" and
        /// "Log.xslt" give href='Resources/Log.xslt'.
        /// </summary>
        protected const string ProcessingInstructionValueFormat = "type='text/xsl' href='{0}/{1}'";

        /// <summary>
        /// SaveLog does not clear this store, so entries keep accumulating across repeated saves.
        /// </summary>
        private UpgradeLog upgradeLog;

        public LoggerService()
        {
            this.upgradeLog = new UpgradeLog();
        }

        public UpgradeLog UpgradeLog
        {
            get
            {
                return this.upgradeLog;
            }
        }

        protected abstract XProcessingInstruction GetProcessingInstruction();

        /// <summary>
        /// Receives the path that was just passed to XDocument.Save.
        /// </summary>
        protected abstract void DeployResources(string logFileName);

        public void SaveLog(string fileName)
        {
            XDocument doc = new XDocument();
            doc.Add(this.GetProcessingInstruction());
            
            // The root always gets Properties, Events, ManualActions and Errors children in that
            // order, and each is present even when its list is empty.
            XElement upgradeLogElement = new XElement(UpgradeLogAttribute);
            XElement properties = new XElement(PropertiesAttribute);
            upgradeLogElement.Add(properties);
            
            foreach (Property p in this.upgradeLog.Properties)
            {
                XElement property = new XElement(PropertyAttribute);
                // SetAttributeValue with a null value removes the attribute, so a null name or
                // value simply leaves that attribute out.
                property.SetAttributeValue(NameAttribute, p.Name);
                property.SetAttributeValue(ValueAttribute, p.Value);
                properties.Add(property);
            }

            XElement events = new XElement(EventsAttribute);
            upgradeLogElement.Add(events);

            foreach (LogItem item in this.upgradeLog.LogItems)
            {
                XElement evt = new XElement(EventAttribute);
                evt.SetAttributeValue(EventTypeAttribute, item.EventType.ToString());
                evt.SetAttributeValue(SourceTypeAttribute, item.SourceType);
                evt.SetAttributeValue(SourceItemAttribute, item.SourceItem);
                evt.SetAttributeValue(MessageAttribute, item.Message);
                events.Add(evt);
            }

            XElement manualActions = new XElement(ManualActionsAttribute);
            upgradeLogElement.Add(manualActions);

            foreach (ManualAction item in this.upgradeLog.ManualActions)
            {
                XElement manualAction = new XElement(ManualActionAttribute);
                manualAction.SetAttributeValue(MessageAttribute, item.Message);
                manualActions.Add(manualAction);
            }

            XElement errors = new XElement(ErrorsAttribute);
            upgradeLogElement.Add(errors);

            foreach (Error err in this.upgradeLog.Errors)
            {
                XElement error = new XElement(ErrorAttribute);
                // Each line becomes its own Message child element, in order; an error with no
                // lines produces an empty Error element.
                foreach (string line in err.Lines)
                {
                    XElement message = new XElement(MessageAttribute, line);
                    error.Add(message);
                }

                errors.Add(error);
            }

            doc.Add(upgradeLogElement);
            // If Save throws, DeployResources is not reached.
            doc.Save(fileName);

            this.DeployResources(fileName);
        }
        
        public void LogEvent(EventType eventType, SourceType sourceType, string sourceItem, string message)
        {
            this.upgradeLog.LogItems.Add(new LogItem(eventType, sourceType, sourceItem, message));
        }
        
        public void LogProperty(string name, string value)
        {
            this.upgradeLog.Properties.Add(new Property(name, value));
        }
        
        public void LogManualAction(string message)
        {
            this.upgradeLog.ManualActions.Add(new ManualAction(message));
        }
        
        public void LogError(string[] lines)
        {
            // The array is copied into a new list, so later changes to the caller's array do not
            // alter the log; a null array throws ArgumentNullException.
            this.upgradeLog.Errors.Add(new Error(new List<string>(lines)));
        }

        /// <summary>
        /// The manifest name is resourcePath and resourceName concatenated with no separator added,
        /// so resourcePath must carry its own trailing dot, e.g. "My.Resources." plus "Log.xslt". A
        /// missing resource means nothing is written.
        /// </summary>
        protected static void DeployLogResource(string resourceName, string directoryPath, string resourcePath, Type loggerServiceType)
        {
            Stream fileStream = loggerServiceType.Assembly.GetManifestResourceStream(resourcePath + resourceName);
            string logStyleSheetPath = Path.Combine(directoryPath, resourceName);
            if (fileStream != null)
            {
                byte[] read = new byte[fileStream.Length];
                fileStream.Read(read, 0, read.Length);

                if (File.Exists(logStyleSheetPath))
                {
                    FileAttributes attributes = File.GetAttributes(logStyleSheetPath);
                    // Only the read-only flag is cleared, so that FileMode.Create can overwrite
                    // the existing file.
                    File.SetAttributes(logStyleSheetPath, attributes & ~FileAttributes.ReadOnly);
                }

                // Write failures are swallowed, so the caller gets no sign that the copy failed.
                try
                {
                    using (FileStream fs = new FileStream(logStyleSheetPath, FileMode.Create))
                    {
                        fs.Write(read, 0, read.Length);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
