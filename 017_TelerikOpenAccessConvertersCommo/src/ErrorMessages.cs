namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Used for storing various "hardcoded values" error messages displayed in the Settings page.
    /// </summary>
    public class ErrorMessages
    {
        /// <summary>
        /// The generated partial file name cannot be empty error message.
        /// </summary>
        public const string RlinqFileNameCannotBeEmpty = "The generated RLINQ file name cannot be empty!";
        /// <summary>
        /// The namespace cannot be empty error message.
        /// </summary>
        public const string NamespaceCannotBeEmpty = "The namespace cannot be empty!";
        /// <summary>
        /// The generated partial file name is invalid error message.
        /// </summary>
        public const string RlinqFileNameIsInvalid = "The generated RLINQ file name is invalid!";
        /// <summary>
        /// The namespace is invalid error message.
        /// </summary>
        public const string NamespaceIsInvalid = "The specified model namespace is invalid!";
    }
}
