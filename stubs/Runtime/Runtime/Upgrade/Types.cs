// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Upgrade: the name of a type
// converter, possibly left unspecified.
using System;

namespace Telerik.OpenAccess.Upgrade
{
    public class TypeConverterName
    {
        public TypeConverterName()
        {
        }

        public TypeConverterName(string name)
        {
            this.PrintName = name;
        }

        /// <summary>The name as written, or null when unspecified.</summary>
        public string PrintName { get; private set; }

        public bool IsUnspecified
        {
            get { return string.IsNullOrEmpty(this.PrintName); }
        }

        public override string ToString()
        {
            return this.PrintName ?? string.Empty;
        }
    }
}
