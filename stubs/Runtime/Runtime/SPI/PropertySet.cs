// Stands in for the data-access runtime's property set (Telerik.OpenAccess.SPI): named
// configuration values of a project.
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.SPI
{
    public class PropertySet : Dictionary<string, object>
    {
    }
}
