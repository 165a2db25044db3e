/*
 * Immutable name and value of one SQL parameter, both strings set only by the constructor, which
 * SQLBatchingInfo formats into its tooltip.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;

    [Serializable]
    public class SQLParameterInfo
    {
        public SQLParameterInfo(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
