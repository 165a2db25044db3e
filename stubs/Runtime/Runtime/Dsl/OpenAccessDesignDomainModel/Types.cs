// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel
{
    public class EntityDesignerDocData
    {
    }

    public class PresentationData
    {
    }
}
