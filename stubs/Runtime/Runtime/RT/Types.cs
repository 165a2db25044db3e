// Stands in for the data-access runtime, namespace Telerik.OpenAccess.RT (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.RT
{
    public class ClassHelper
    {
    }

    public class EnhancedExAttribute : Attribute
    {
    }

    public class FieldAliasAttribute : Attribute
    {
    }

    public class PM_PERSISTENT_TYPES
    {
    }

    public class PersistentClassesProvider
    {
    }

    public class PropertyDescriptorHelper
    {
    }

    public class PureSet
    {
    }

    public class TypeResolver
    {
    }
}
