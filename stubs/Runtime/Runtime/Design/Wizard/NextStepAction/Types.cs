// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Design.Wizard.NextStepAction (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
    public interface IDomainClassCreationParams
    {
        string ModelNamespace { get; }

        string DesignerSurfaceName { get; }
    }
}
