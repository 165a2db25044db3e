using System;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine.Dbml;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    /// <summary>
    /// Processes the L2S file and its related DAL assembly and generates plain .NET classes and a o/r mapping.
    /// </summary>
    public class ConversionEngineManager : ConversionEngineManagerBase
    {
        /// <summary>
        /// Initializes new instance of the ConversionEngineManager class and sets its LoggerService and ConversionEngine properties.
        /// </summary>
        /// <param name="loggerService">The logger service that will be used.</param>
        /// <param name="conversionEngine">A specialized instance of L2S conversion engine that implements IConversionEngine interface.</param>
        public ConversionEngineManager(ILoggerService loggerService, ConversionEngineBase conversionEngine)
            : base(loggerService, conversionEngine)
        {
        }

        /// <summary>
        /// Gets a conversion result after the Convert method has been called or null.
        /// </summary>
        public ConversionResult ConversionResult
        {
            get
            {
                // The base result is typed as a general base result; the "as" cast yields null
                // both before Convert runs and when the engine produced a result of another type,
                // so callers must check for null.
                return base.ConversionResult as ConversionResult;
            }
        }
    }
}
