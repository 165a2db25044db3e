namespace Telerik.OpenAccess.Converters.Common
{    
    /// <summary>
    /// Used for storing keys for serializing of session variables.
    /// </summary>
    public class SessionKeys
    {
        /// <summary>
        /// Key for wizard's settings session variable.
        /// </summary>
        public const string WizardSettings = "WizardSettings";
    }
}
