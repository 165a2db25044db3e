/*
 * Base type for a tree of migration items, each optionally tied to a file path, that build their
 * description and child list lazily through overridable hooks and apply changes recursively.
 * Subclasses override GetDescription and GetItemsForUpdate, and the Description and ChildItems
 * getters call these on first use and cache the result. Update walks ChildItems and runs Update
 * only on children whose IsForUpdate flag is set, so clearing the flag on a node skips its whole
 * subtree. Logging goes through the item's UpdateContext.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Tools.MappingMigration.RequiredDnaVersion;
using Telerik.OpenAccess.Tools.MappingMigration.Log;
using Telerik.OpenAccess.Tools.MappingMigration.TypeConverters;
using Telerik.OpenAccess.Tools.MappingMigration.RequiredAssemblies;
using static Telerik.VS.Data.Design.Utils;
using Telerik.VS.Data.Design;
using Telerik.VS.Data.Design.TypeConverterAssemblyResolver;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Editors;
using System.Windows.Forms;
using Telerik.VS.Data.Design.MappingMigration.Commands;
using static Telerik.OpenAccess.Database;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Upgrade;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    internal abstract class UpdateItem
    {
        // Actually this is just a description for the files in the tree like this: "The migration will create new namespace."
        private string description;
        private readonly string fullPath;
        private readonly string fileName;
        private IList<UpdateItem> childItems;
        private UpdateContext updateContext;
        private bool isForUpdate = true;

        public UpdateItem(UpdateContext context)
        {
            // Items without a file get an empty FullPath, and their FileName stays null.
            this.fullPath = string.Empty;
            this.updateContext = context;
        }

        public UpdateItem(UpdateContext context, string fullPath)
            : this(context)
        {
            // A null or empty path is rejected here, so a path-based item always has a non-empty
            // FullPath.
            if (string.IsNullOrEmpty(fullPath))
            {
                throw new ArgumentOutOfRangeException("fullPath");
            }

            this.fullPath = fullPath;
            // Only the last segment is kept, for example "C:\Src\Model.cs" gives "Model.cs".
            this.fileName = Path.GetFileName(fullPath);
        }

        public string FileName
        {
            get { return this.fileName; }
        }

        public string FullPath
        {
            get { return this.fullPath; }
        }

        public string Description
        {
            get
            {
                // The cache counts as empty when the stored text is null or empty. If
                // GetDescription returns an empty string, it is called again on every read, and
                // setting an empty Description also falls back to it.
                if (string.IsNullOrEmpty(description))
                {
                    description = GetDescription();
                }

                return description;
            }
            set
            {
                this.description = value;
            }
        }

        public bool IsForUpdate
        {
            get
            {
                return isForUpdate;
            }
            set
            {
                isForUpdate = value;
            }
        }

        public IList<UpdateItem> ChildItems
        {
            get
            {
                // The hook runs once per item. If it returns null, nothing is cached and it runs
                // again on the next read.
                if (childItems == null)
                {
                    childItems = GetItemsForUpdate();
                }

                return childItems;
            }
        }

        protected virtual string GetDescription()
        {
            return "When the Migration is done, the tool will have operated the following changes on this file:";
        }

        protected virtual IList<UpdateItem> GetItemsForUpdate()
        {
            return new List<UpdateItem>();
        }

        public virtual void Update()
        {
            // Reading ChildItems here builds the child list if nothing has read it yet. Each
            // child's own Update then recurses into its own children.
            foreach (UpdateItem item in ChildItems)
            {
                if (item.IsForUpdate)
                {
                    item.Update();
                }
            }
        }

        /// <summary>
        /// Marks every item in the list for update, which restores the default that new items start
        /// with.
        /// </summary>
        protected static void SetUpdateItems(List<UpdateItem> items)
        {
            foreach (UpdateItem item in items)
            {
                item.IsForUpdate = true;
            }
        }

        public UpdateContext UpdateContext
        {
            get
            {
                return updateContext;
            }

            set
            {
                updateContext = value;
            }
        }

        protected void LogEvent(Telerik.OpenAccess.Converters.Common.EventType eventType, string itemName, string message)
        {
            // The source is always tagged as code. UpdateContext is dereferenced without a check,
            // so it must be set before this is called.
            this.UpdateContext.LoggerService.LogEvent(eventType, Telerik.OpenAccess.Converters.Common.SourceType.Code, itemName, message);
        }
    }
}
