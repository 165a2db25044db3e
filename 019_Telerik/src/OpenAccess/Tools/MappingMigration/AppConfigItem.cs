/*
 * Migrates an application configuration file away from its 'openaccess' section. The constructor
 * loads the file once and, if an openaccess element is present, wraps it in a connections item.
 * GetItemsForUpdate reports that item plus one backend configuration item built from the same
 * document. Update runs the base update, removes the section and its configSections declaration
 * unless more than one backend configuration is declared, writes the connection strings into the
 * document, and saves it back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    /// <summary>
    /// Describes the properties of a configuration file, including anything that is removed.
    /// </summary>
    internal class AppConfigItem : ConfigItem
    {
        /// <summary>
        /// Update queries this path without the namespace manager, so it matches a section
        /// declaration whose elements carry no namespace prefix, under a configSections element
        /// anywhere in the document.
        /// </summary>
        private const string openAccessSectionXPath = "//configSections/section[@name='openaccess']";
        private const string openAccessNodeXPath = "//oa:openaccess";
        public const string backendNodeXPath = "//oa:openaccess/oa:backendconfigurations/oa:backendconfiguration";
        /// <summary>
        /// Selects the backend configuration whose id attribute equals the backendconfigurationname
        /// of the first connection. If no connection names one, or no id matches, the query finds
        /// nothing and GetItemsForUpdate falls back to the plain backendNodeXPath.
        /// </summary>
        public const string namedBackendNodeXPath = backendNodeXPath + "[@id=//oa:openaccess/oa:connections/oa:connection[1]/oa:backendconfigurationname]";

        ConnectionsItem connections = null;
        /// <summary>
        /// Loaded once by the constructor and shared by both methods: GetItemsForUpdate reads it to
        /// build items, and Update edits it in place before saving it.
        /// </summary>
        XmlDocument document = null;

        public AppConfigItem(UpdateContext context, string fullPath)
            : base(context, fullPath)
        {
            // A missing file leaves document and connections null; Update returns early in that
            // case, and GetItemsForUpdate adds no connections or backend item.
            if (File.Exists(this.FullPath))
            {
                document = new XmlDocument();
                document.Load(this.FullPath);

                XmlNode openaccessNode = document.SelectSingleNode(openAccessNodeXPath, UpdateContext.ConfigFileManager);

                if (openaccessNode != null)
                {
                    // Kept so that Update can later write this item's connection strings into the
                    // same loaded document.
                    connections = new ConnectionsItem(UpdateContext, openaccessNode);
                }
            }
        }

        /// <summary>
        /// Gets a list of items associated with the configuration file. 
        /// </summary>
        /// <returns></returns>
        protected override IList<UpdateItem> GetItemsForUpdate()
        {
            // Base items come first; the connections item and the backend item, when found, are
            // appended after them in that order.
            IList<UpdateItem> updateItems = base.GetItemsForUpdate();

            if (connections != null)
            {
                updateItems.Add(connections);
            }

            // Only one backend configuration is migrated: the one the first connection names, else
            // the first in the file.
            XmlNode backendNode = document == null ? null : document.SelectSingleNode(namedBackendNodeXPath, UpdateContext.ConfigFileManager) ?? document.SelectSingleNode(backendNodeXPath, UpdateContext.ConfigFileManager);
            if (backendNode != null)
            {
                BackendConfigItem backend = new BackendConfigItem(UpdateContext, backendNode);
                updateItems.Add(backend);
            }

            return updateItems;
        }

        protected override string GetDescription()
        {
            StringBuilder description = new StringBuilder(base.GetDescription());

            // The removal rule stated here is the keepSection test that Update applies.
            string postPendix = "\n\n- The 'openaccess' section will be removed from the configuration file, unless it declares more than one backend configuration. \n" +
                "\n- All the connection strings will be saved as part of the configuration.\n\n";

            description.Append(postPendix);

            return description.ToString();
        }

        public override void Update()
        {
            // The base update runs before this file is edited and saved.
            base.Update();

            if (!File.Exists(this.FullPath))
            {
                return;
            }

            XmlNode openaccessNode = document.SelectSingleNode(openAccessNodeXPath, UpdateContext.ConfigFileManager);
            // Only one backend configuration is migrated, so a section that declares more is kept,
            // with its declaration, and the others are not lost.
            bool keepSection = document.SelectNodes(backendNodeXPath, UpdateContext.ConfigFileManager).Count > 1;

            if (openaccessNode != null && openaccessNode.ParentNode != null && !keepSection)
            {
                XmlNode configurationNode = openaccessNode.ParentNode;

                configurationNode.RemoveChild(openaccessNode);

                LogEvent(EventType.Information, this.FullPath, "Removing the 'openaccess' section from the configuration file");
            }

            // This unprefixed path matches elements in no namespace. The declaration is removed
            // under the same keepSection test as the section itself.
            XmlNode configSectionNode = document.SelectSingleNode(openAccessSectionXPath);
            if (configSectionNode != null && !keepSection)
            {
                XmlNode configSectionsNode = configSectionNode.ParentNode;
                configSectionsNode.RemoveChild(configSectionNode);
            }

            if (connections != null)
            {
                // Written after the removals and into the same document, so the single Save below
                // stores every change.
                connections.WriteConnectionStringsToConfig(document);

                LogEvent(EventType.Information, this.FullPath, "Writing the connection strings to the configuration file");
            }

            // Only a denied write is caught, and it is logged as an error; the file then keeps its
            // old content. Other exceptions reach the caller.
            try
            {
                document.Save(this.FullPath);
            }
            catch (UnauthorizedAccessException ex)
            {
                this.LogEvent(EventType.Error, this.FullPath, ex.Message);
            }
        }
    }
}
