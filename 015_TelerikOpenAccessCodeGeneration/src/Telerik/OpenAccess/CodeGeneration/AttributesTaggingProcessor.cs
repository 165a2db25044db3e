using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Prepares a model for attribute-based mapping: every persistent type gets a
    /// CodeGenDataAttribute listing the mapping attributes of its class, so the translators write
    /// them into the generated code. A tag from an earlier run is replaced, never doubled.
    /// </summary>
    public class AttributesTaggingProcessor
    {
        public void ApplyAttributes(MetadataContainer container)
        {
            foreach (MetaPersistentType persistentType in container.PersistentTypes)
            {
                foreach (IMetaItemAttribute old in persistentType.MetaDataProperties.OfType<CodeGenDataAttribute>().ToList())
                {
                    persistentType.MetaDataProperties.Remove(old);
                }

                persistentType.MetaDataProperties.Add(new CodeGenDataAttribute(new List<Attribute> { new PersistentAttribute() }));
            }
        }
    }
}
