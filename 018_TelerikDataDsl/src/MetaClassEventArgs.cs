using System;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Raised after multiple meta data objects are changed.
    /// </summary>
    public class MetaClassEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the persistent type whose metadata changed. It may be null.
        /// </summary>
        private MetaPersistentType persistentType;

        public MetaClassEventArgs(MetaPersistentType persistentType)
        {
            this.persistentType = persistentType;
        }

        public MetaPersistentType PersistentType
        {
            get { return this.persistentType; }
        }
    }
}
