/*
 * Configures the shared custom-attribute view model for class-level attributes. Its parse options
 * require the attribute target to be a class, and its removal list is built from the attributes on
 * persistent types in the session's metadata container. The base view model calls both overrides
 * when it parses text, chooses autocomplete suggestions and refreshes the remove list.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    internal class CustomAttributesClassOperationViewModel : CustomAttributesModelOperationViewModel
    {
        /// <summary>
        /// Starts from the base options, where target validation is off, then turns validation on
        /// with class as the only allowed target. The base AutoCompleteList checks AppliedOverClass
        /// first, so this selects class suggestions.
        /// </summary>
        protected override AttributeParseOptions GetAttributeOptions()
        {
            AttributeParseOptions options = base.GetAttributeOptions();
            options.ValidateAttributeTarget = true;
            options.AppliedOverClass = true;
            options.AppliedOverProperty = false;
            return options;
        }

        protected override void SetAttributesToBeDeleted()
        {
            // If there is no session or no stored metadata container, the existing list is kept
            // rather than cleared.
            if (this.Session == null || this.Session.GetData<MetadataContainer>("MetadataContainer") == null)
            {
                return;
            }

            MetadataContainer metadataContainer = this.Session.GetData<MetadataContainer>("MetadataContainer");
            List<MetaCustomAttribute> all = new List<MetaCustomAttribute>();
            foreach (MetaPersistentType type in metadataContainer.PersistentTypes)
            {
                if (type is ICustomAttributable)
                {
                    // Duplicates are removed within each type and again across types with the same
                    // comparer, so two types that carry an equal attribute give one entry. The
                    // result is sorted by name and then copied into the observable list.
                    IEnumerable<MetaCustomAttribute> distinict = ((ICustomAttributable)type).CustomAttributes.Distinct(new MetaCustomAttributeComparer());
                    foreach (MetaCustomAttribute singleAttr in distinict)
                    {
                        if (!all.Contains(singleAttr, new MetaCustomAttributeComparer()))
                        {
                            all.Add(singleAttr);
                        }
                    }
                }
            }
            this.AttributesToBeDeleted = all.OrderBy(x => x.Name).ToList();
        }
    }
}
