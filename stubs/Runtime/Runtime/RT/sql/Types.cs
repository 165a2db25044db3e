// Stands in for the data-access runtime, namespace Telerik.OpenAccess.RT.sql (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.RT.sql
{
    public class BootstrapPMF
    {
    }


    public class Connection
    {
    }

    public class ControlParams
    {
    }

    public class HighLowRelationalKeyGenerator
    {
    }

    public class MdDsTypeChangedEvent
    {
    }

    public delegate void MdDsTypeChangedListenerDelegate(object sender, MdDsTypeChangedEvent e);

    public class PreparedStatement
    {
    }

    public class RelationalConnectionSource
    {
    }

}
