/*
 * Pairs a format string with the names of exception properties; the constructor creates the list,
 * so ExceptionPropertyNames starts empty rather than null.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.ExceptionHandling
{
    public class BaseExceptionDescriptionDefinition
    {
        public BaseExceptionDescriptionDefinition()
        {
            this.ExceptionPropertyNames = new List<string>();
        }

        public string FormatString { get; set; }

        public List<string> ExceptionPropertyNames { get; set; }
    }
}
