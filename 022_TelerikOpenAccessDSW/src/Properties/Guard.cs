/*
 * Throws ArgumentNullException, carrying the given parameter name, when the argument is null;
 * otherwise it does nothing.
 */
using System;

namespace Telerik.OpenAccess.DSW.Properties
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Guard
    {
        public static void ThrowExceptionIfNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
