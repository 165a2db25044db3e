// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Exceptions (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Exceptions
{
    public class AggregateMetadataSource
    {
    }

    public class AuthorizationException : Exception
    {
    }

    public class ConfigurationException : Exception
    {
    }

    public class DataStoreException : Exception
    {
    }

    public class DatabaseEventsCollection
    {
    }

    public class DatabaseMetricsCollection
    {
    }

    public class DatabaseNotFoundException : Exception
    {
    }

    public class LicensingException : Exception
    {
    }

    public class MetadataException : Exception
    {
    }

    public class SQLException : Exception
    {
    }
}
