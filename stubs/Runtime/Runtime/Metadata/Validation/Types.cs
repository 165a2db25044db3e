// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Validation (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Validation
{
    public class ColumnNegativePrecisionAction
    {
    }









    public class MapColumnAction
    {
    }






    public class ReflectionHelper
    {
    }


    public class SelectKeyGeneratorMemberAction
    {
    }

    public class SelectVersionFieldAction
    {
    }

    public class SetClrTypeAction
    {
    }
}
