using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Metadata property of a model item holding the CLR attributes (a List of Attribute) that
    /// the code generators write above the item's generated code.
    /// </summary>
    public class CodeGenDataAttribute : MetaItemAttribute
    {
        public CodeGenDataAttribute(List<Attribute> attributes)
            : base(MetadataConstants.MetaTypeCustomAttributes, attributes, MetaAttributeKind.Simple)
        {
        }
    }
}
