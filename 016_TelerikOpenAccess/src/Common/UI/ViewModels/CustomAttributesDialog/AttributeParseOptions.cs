using System;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    /// <summary>
    /// Holds options while parsing a custom attribute.
    /// </summary>
    internal class AttributeParseOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether to check the AttributeTargets of a parsed attribute and generate an error or warning in the document if the attribute is applied improperly.
        /// </summary>
        public bool ValidateAttributeTarget { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to check the a parsed class custom attribute was applied over a property and generate an warning in the document.
        /// </summary>
        public bool AppliedOverProperty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to check the a parsed property custom attribute was applied over a class and generate an warning in the document.
        /// </summary>
        public bool AppliedOverClass { get; set; }

        /// <summary>
        /// Every option starts false, so no target or placement check is made unless a caller turns
        /// it on.
        /// </summary>
        public AttributeParseOptions()
        {
        }
    }
}
