/*
 * Serializable user section of a report, holding an optional step-by-step description.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class UserInfo
    {
        [DefaultValue(null)]
        public string StepByStepDescription { get; set; }
    }
}
