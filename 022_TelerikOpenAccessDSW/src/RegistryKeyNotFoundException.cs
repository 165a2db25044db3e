/*
 * Exception carrying only a key name in KeyName. No message is passed to the base, so Message
 * stays the default.
 */
using System;

namespace Telerik.OpenAccess.DSW
{
    [Serializable]
    public class RegistryKeyNotFoundException : Exception
    {
        public RegistryKeyNotFoundException(string keyName)
        {
            KeyName = keyName;
        }

        public string KeyName { get; protected set; }
    }
}
