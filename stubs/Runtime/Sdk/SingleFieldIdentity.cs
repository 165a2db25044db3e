// Stands in for the data-access runtime's single field identity (namespace
// Telerik.OpenAccess.RT.OID): the CLR types a one-field primary key may have.
using System;

namespace Telerik.OpenAccess.RT.OID
{
    public static class SingleFieldIdentity
    {
        private static readonly string[] supportedTypes =
        {
            typeof(int).FullName, typeof(long).FullName, typeof(short).FullName, typeof(byte).FullName,
            typeof(uint).FullName, typeof(ulong).FullName, typeof(ushort).FullName, typeof(sbyte).FullName,
            typeof(string).FullName, typeof(Guid).FullName, typeof(char).FullName, typeof(decimal).FullName,
        };

        public static string[] GetSupportedTypes()
        {
            return (string[])supportedTypes.Clone();
        }

        /// <summary>The CLR type of a key field; a type no identity supports is refused.</summary>
        public static Type MapFieldType(string typeName, string fieldName)
        {
            if (!IsSupportedType(typeName))
            {
                throw new NotSupportedException(fieldName + ": " + typeName);
            }
            return Type.GetType(typeName);
        }

        public static bool IsSupportedType(string typeName)
        {
            return Array.IndexOf(supportedTypes, typeName) >= 0;
        }
    }
}
