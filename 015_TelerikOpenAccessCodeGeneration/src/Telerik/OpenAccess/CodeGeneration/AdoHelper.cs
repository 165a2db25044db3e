/*
 * Picks a DbType for a CLR type in two passes. After Nullable<T> is unwrapped, types without a
 * TypeCode of their own are matched by identity, and the rest go through a switch on
 * Type.GetTypeCode. So int? gives Int32, byte[] gives Binary and any class gives Object.
 */
using System;
using System.Data;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Maps the CLR type of a stored procedure parameter to the ADO.NET DbType written into the
    /// generated parameter. A nullable type maps like its underlying type.
    /// </summary>
    public static class AdoHelper
    {
        public static DbType ConvertTypeCodeToDbType(Type clrType)
        {
            // GetUnderlyingType returns null for a type that is not Nullable<T>, and the type is
            // then used as it is; a null clrType throws ArgumentNullException here.
            Type type = Nullable.GetUnderlyingType(clrType) ?? clrType;
            // These four types report TypeCode.Object, so they must be matched before the switch,
            // or all of them would map to Object.
            if (type == typeof(byte[]))
            {
                return DbType.Binary;
            }
            if (type == typeof(Guid))
            {
                return DbType.Guid;
            }
            if (type == typeof(TimeSpan))
            {
                return DbType.Time;
            }
            if (type == typeof(DateTimeOffset))
            {
                return DbType.DateTimeOffset;
            }

            // An enum reports the TypeCode of its underlying type, so an int-based enum maps to
            // Int32.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Char: return DbType.StringFixedLength;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.String: return DbType.String;
                default: return DbType.Object;
            }
        }
    }
}
