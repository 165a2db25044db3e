// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Reflect (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Reflect
{
    public class Class
    {
    }

    public class Constructor
    {
    }

    public class Field
    {
    }

    public class Method
    {
    }

    public class Modifier
    {
    }
}
