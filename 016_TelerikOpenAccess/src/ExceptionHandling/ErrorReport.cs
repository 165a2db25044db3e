/*
 * Root of a serializable error report that groups application, environment, process, exception,
 * user and custom sections.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class ErrorReport
    {
        /// <summary>
        /// Every section except ExceptionInformation is created here, so callers can set their
        /// fields directly without null checks; ExceptionInformation stays null until an ObjectInfo
        /// tree is assigned.
        /// </summary>
        public ErrorReport()
        {
            this.ApplicationInformation = new ApplicationInfo();
            this.EnvironmentInformation = new EnvironmentInfo();
            this.CurrentProcessInformation = new CurrentProcessInfo();
            this.UserInformation = new UserInfo();
            this.CustomInformation = new CustomInfo();
        }

        public ApplicationInfo ApplicationInformation { get; set; }

        public EnvironmentInfo EnvironmentInformation { get; set; }

        public CurrentProcessInfo CurrentProcessInformation { get; set; }

        public ObjectInfo ExceptionInformation { get; set; }

        public UserInfo UserInformation { get; set; }

        public CustomInfo CustomInformation { get; set; }
    }
}
