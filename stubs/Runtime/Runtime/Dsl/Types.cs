// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Dsl (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Dsl
{
    public class WizardProperties
    {
        // Keys of the wizard session's data; each key is its own name.
        public const string Project = "Project";
        public const string ServiceProvider = "ServiceProvider";
        public const string IncludeEmptyContextOption = "IncludeEmptyContextOption";
        public const string DefaultContextName = "DefaultContextName";
        public const string SelectMetadataSourceViewTitle = "SelectMetadataSourceViewTitle";
        public const string AddDomainServiceViewTitle = "AddDomainServiceViewTitle";
        public const string ContextNameLabelText = "ContextNameLabelText";
        public const string ShowEnableClientAccessOption = "ShowEnableClientAccessOption";
        public const string ShowODataEndpointOption = "ShowODataEndpointOption";
        public const string ShowGenerateMetadataClassesOption = "ShowGenerateMetadataClassesOption";
        public const string AvailableMetadataSourceTypes = "AvailableMetadataSourceTypes";
        public const string SelectedContextData = "SelectedContextData";
        public const string DomainServiceName = "DomainServiceName";
    }
}
