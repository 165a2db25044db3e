/*
 * Exception carrying only a value name in ValueName. No message is passed to the base, so Message
 * stays the default.
 */
using System;

namespace Telerik.OpenAccess.DSW
{
    [Serializable]
    public class RegistryValueNotFoundException : Exception
    {
        public RegistryValueNotFoundException(string valueName)
        {
            ValueName = valueName;
        }

        public string ValueName { get; protected set; }
    }
}
