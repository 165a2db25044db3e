// Stands in for the data-access runtime, namespace Telerik.OpenAccess (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess
{
    public class BinaryStream
    {
    }

    public class Blob
    {
    }

    public enum CacheReferenceType
    {
    }

    // Values match the model's cache policy (cast between them).
    public enum CacheStrategy
    {
        Default = 0,
        NoCaching = 1,
    }

    public enum ConnectionPoolType
    {
        Integrated,
        ADOManaged,
        ADONet2,
    }

    public enum DataAccessKind
    {
        ReadOnly,
        ReadWrite,
        Property,
        PropertyReadOnly,
        PropertyWriteOnly,
        Default,
        Field,
        InsertOnly,
        Read,
        Write,
        WriteOnly,
        ManagedObject,
        ManagedStruct,
        ValueObject,
        NotAccessible,
    }

    public partial class Database
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FetchFieldAttribute : Attribute
    {
        /// <summary>
        /// The fetch group passed in is discarded, so this stub records none, unlike the runtime's
        /// attribute, which keeps the group the field joins.
        /// </summary>
        public FetchFieldAttribute(string fetchGroup)
        {
        }
    }

    /// <summary>
    /// A fetch plan as the FetchPlan browser writes it into the project (its fetch groups, the depth
    /// of references followed and the most objects fetched); the browser reads DefaultMaxDepth back
    /// as 3 and NoLimit as 0.
    /// </summary>
    public class FetchPlan
    {
        public const string Default = "Default";
        public const int DefaultMaxDepth = 3;
        public const int NoLimit = 0;

        /// <summary>
        /// The arguments are discarded, so this stub's plan holds no groups, depth or limit, unlike
        /// the runtime's fetch plan.
        /// </summary>
        public FetchPlan(string[] fetchGroups, int maxDepth, int maxResultsLimit)
        {
        }
    }

    public interface IObjectId
    {
    }

    public partial interface IObjectScope
    {
        Database Database { get; }
    }

    public enum InheritanceStrategy
    {
        Default,
        Horizontal,
        Flat,
        Vertical,
        TablePerClassHierarchy,
    }

    public enum LoadBehavior
    {
        Default,
        Eager,
        Lazy,
        Demand,
    }

    public enum LoggingLevel
    {
        None,
    }

    public enum NullValueBehavior
    {
        DefaultAndUpdate,
        Allow,
        ThrowException,
        Exception,
    }

    public enum OpenAccessType
    {
        Char,
        Decimal,
        LongVarChar,
        LongVarBinary,
        DateTime,
        BigInt,
        Integer,
        Date,
        Binary,
        VarChar,
        TinyInt,
        SmallInt,
        Time,
        Text,
        Double,
        TimeStamp,
        Bit,
        Real,
        VarBinary,
        NVarChar,
        Image,
        Boolean,
        Guid,
        Clob,
        Other,
        UniqueIdentifier,
        Int,
        Float,
        NText,
        Variant,
        Money,
        String,
        WString,
        ALString,
        ALBinary,
        Wchar,
        Cursor,
        Int64,
    }

    public enum ParameterMode
    {
        In,
        InOut,
        Input,
        Out,
        IN,
        Default,
    }

    public enum TransactionMode
    {
        Optimistic,
        PessimisticExplicit,
        PessimisticLockAll,
        PessimisticLockFirst,
    }

    public class TransientAttribute : Attribute
    {
    }
}
