/*
 * Options for how an error report is sent and which report actions a user may take.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    public class ExceptionHandlingSettings
    {
        public ExceptionHandlingSettings()
        {
            // Defaults are permissive: send by mail, allow emailing, saving, viewing and entering
            // a step-by-step description, with an empty recipient address; ProductName and
            // CompanyName are left null.
            this.SendErrorReportBehaviour = Telerik.OpenAccess.ExceptionHandling.SendErrorReportBehaviour.SendMail;
            this.AllowEmailErrorReport = true;
            this.AllowSaveErrorReport = true;
            this.AllowViewErrorReport = true;
            this.AllowEnterStepByStepDescription = true;
            this.ErrorReportSendToAddress = String.Empty;
        }

        public SendErrorReportBehaviour SendErrorReportBehaviour { get; set; }

        public bool AllowViewErrorReport { get; set; }

        public bool AllowEnterStepByStepDescription { get; set; }

        public bool AllowSaveErrorReport { get; set; }

        public bool AllowEmailErrorReport { get; set; }

        public string ErrorReportSendToAddress { get; set; }

        public string ProductName { get; set; }

        public string CompanyName { get; set; }
    }
}
