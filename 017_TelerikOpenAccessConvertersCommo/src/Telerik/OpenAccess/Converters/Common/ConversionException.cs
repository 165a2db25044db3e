using System;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Thrown when the source model of a conversion cannot be read: a missing or malformed model
    /// file, a data access assembly that cannot be copied or loaded, or a missing context type.
    /// </summary>
    public class ConversionException : Exception
    {
        public ConversionException(string message)
            : base(message)
        {
        }
    }
}
