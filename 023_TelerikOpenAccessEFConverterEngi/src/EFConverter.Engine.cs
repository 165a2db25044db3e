/*
 * Narrows the shared conversion manager and result types to this engine, so callers read the base
 * manager's result as this engine's ConversionResult.
 */
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Converters.Common;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    public class ConversionEngineManager : ConversionEngineManagerBase
    {
        public ConversionEngineManager(ILoggerService loggerService, ConversionEngineBase conversionEngine)
            : base(loggerService, conversionEngine)
        {
            
        }

        public ConversionResult ConversionResult
        {
            get
            {
                // The as cast gives null rather than throwing when the base result is unset or is
                // another ConversionResultBase subtype, so callers must check for null.
                return base.ConversionResult as ConversionResult;
            }
        }
    }

    public class ConversionResult : ConversionResultBase
    {
        public ConversionResult(MetadataContainer oaModel, ModelSettings modelSettings, ConversionSettingsBase conversionSettings)
            : base(oaModel, modelSettings, conversionSettings)
        { }
    }
}
