// Stands in for IntelliTrace's programmable data query interface (Microsoft.HistoricalDebuggerHost:
// IProgrammableDataQuery, CollectedValueTuple, Location), which the collector calls on entry to and exit
// from a traced method and to format what it collected.
using System.Collections.Generic;

namespace Microsoft.HistoricalDebuggerHost
{
    public interface IProgrammableDataQuery
    {
        object[] EntryQuery(object thisArg, object[] args);

        object[] ExitQuery(object returnValue);

        List<CollectedValueTuple> FormatCollectedValues(object[] results);

        string FormatLongDescription(object[] results);

        string FormatShortDescription(object[] results);

        List<Location> GetAlternateLocations(object[] results);
    }

    public class CollectedValueTuple
    {
        public CollectedValueTuple(string name, string value, string typeName)
        {
            this.Name = name;
            this.Value = value;
            this.TypeName = typeName;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public string TypeName { get; private set; }
    }

    /// <summary>
    /// A source location an event can be shown at; the queries here offer none.
    /// </summary>
    public class Location
    {
    }
}
