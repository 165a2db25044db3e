using Telerik.OpenAccess.ExceptionHandling;

namespace Telerik.OpenAccess.Converters.Common {
    /// <summary>
    /// Represents a class that holds global configuration for the conversion wizard.
    /// </summary>
    public class GlobalConversionWizardSettings {
        /// <summary>
        /// Gets the exception handling settings.
        /// </summary>
        public readonly static ExceptionHandlingSettings ExceptionHandlingSettings = new ExceptionHandlingSettings() {
            CompanyName = "Telerik",
            ProductName = "Telerik Data Access",
            AllowEmailErrorReport = false,
            SendErrorReportBehaviour = SendErrorReportBehaviour.AlwaysSend
        };
    }
}
