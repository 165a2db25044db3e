/*
 * Property-level counterpart of the class operation view model. Its parse options allow only
 * property targets, and its removal list collects attributes from the members of the persistent
 * types in the session's metadata container. The shared base view model uses both for parsing, for
 * autocomplete and in remove mode.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    internal class CustomAttributesPropertyOperationViewModel : CustomAttributesModelOperationViewModel
    {
        /// <summary>
        /// With AppliedOverProperty set and AppliedOverClass cleared, the base AutoCompleteList
        /// selects property suggestions.
        /// </summary>
        protected override AttributeParseOptions GetAttributeOptions()
        {
            AttributeParseOptions options = base.GetAttributeOptions();
            options.ValidateAttributeTarget = true;
            options.AppliedOverClass = false;
            options.AppliedOverProperty = true;
            return options;
        }

        protected override void SetAttributesToBeDeleted()
        {
            // If the session or the container is missing, the current list stays as it is.
            if (this.Session == null || this.Session.GetData<MetadataContainer>("MetadataContainer") == null)
            {
                return;
            }

            MetadataContainer metadataContainer = this.Session.GetData<MetadataContainer>("MetadataContainer");
            List<MetaCustomAttribute> all = new List<MetaCustomAttribute>();
            foreach (MetaPersistentType type in metadataContainer.PersistentTypes)
            {
                // Members are scanned across all types, and members that are not
                // ICustomAttributable are skipped. For example, an equal attribute on one member
                // in each of two types gives a single entry. The list is sorted by name before it
                // is copied into the observable list.
                foreach (MetaMember property in type.Members)
                {
                    if (property is ICustomAttributable)
                    {
                        IEnumerable<MetaCustomAttribute> distinct = ((ICustomAttributable)property).CustomAttributes.Distinct(new MetaCustomAttributeComparer());
                        foreach (MetaCustomAttribute singleAttr in distinct)
                        {
                            if (!all.Contains(singleAttr, new MetaCustomAttributeComparer()))
                            {
                                all.Add(singleAttr);
                            }
                        }
                    }
                }
            }
            this.AttributesToBeDeleted = all.OrderBy(x => x.Name).ToList();
        }
    }
}
