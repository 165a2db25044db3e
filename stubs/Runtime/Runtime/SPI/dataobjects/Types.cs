// Stands in for the data-access runtime, namespace Telerik.OpenAccess.SPI.dataobjects (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.SPI.dataobjects
{
    public class PersistenceCapable
    {
    }
}
