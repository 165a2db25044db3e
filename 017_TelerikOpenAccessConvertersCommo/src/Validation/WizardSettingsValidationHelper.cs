using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common.Validation
{
    /// <summary>
    /// Singleton that is also replaceable through the Instance setter, so callers can substitute
    /// their own implementation of the validation interface.
    /// </summary>
    public class WizardSettingsValidationHelper : IWizardSettingsValidationHelper
    {
        /// <summary>
        /// The volatile instance.
        /// </summary>
        private static volatile IWizardSettingsValidationHelper instance;

        /// <summary>
        /// The syncronize.
        /// </summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Prevents a default instance of the <see cref="WizardSettingsValidationHelper" /> class from being created.
        /// </summary>
        private WizardSettingsValidationHelper()
        {
        }

        /// <summary>
        /// Gets the instance for DI.
        /// </summary>
        /// <value>The instance.</value>
        public static IWizardSettingsValidationHelper Instance
        {
            get
            {
                // Every read takes the lock, so the lazy creation runs at most once even with
                // concurrent first callers.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new WizardSettingsValidationHelper();
                    }
                }

                return instance;
            }

            // Assigning null is allowed; the next read then creates a fresh default instance.
            set
            {
                lock (syncRoot)
                {
                    if (instance == value)
                    {
                        return;
                    }

                    instance = value;
                }
            }
        }

        /// <summary>
        /// Validates the name of the RLINQ.
        /// </summary>
        /// <param name="rlinqFileName">Name of the rlinq file.</param>
        /// <param name="selectedFileForConversionProjectLanguage">The selected file for conversion project language.</param>
        /// <returns>Validation message.</returns>
        public string ValidateRlinqName(string rlinqFileName, string selectedFileForConversionProjectLanguage)
        {
            // An empty string here is a valid result meaning "no error", so callers test for
            // emptiness rather than null.
            if (string.IsNullOrEmpty(rlinqFileName))
            {
                return "The generated RLINQ file name cannot be empty!";
            }

            // Identifier validity depends on the project language, so the same name can pass for
            // one language and fail for another.
            if (!NamingStrategyUtilities.IsValidIdentifier(rlinqFileName, selectedFileForConversionProjectLanguage))
            {
                return "The generated RLINQ file name is invalid!";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the namespace.
        /// </summary>
        /// <param name="namespace">The namespace.</param>
        /// <param name="selectedFileForConversionProjectLanguage">The selected file for conversion project language.</param>
        /// <returns>Validation message.</returns>
        public string ValidateNamespace(string @namespace, string selectedFileForConversionProjectLanguage)
        {
            if (string.IsNullOrEmpty(@namespace))
            {
                return "The namespace cannot be empty!";
            }
            
            // Unlike the file name check, this helper reports invalidity directly, hence no
            // negation.
            if (NamingStrategyUtilities.IsInvalidNamespace(@namespace, selectedFileForConversionProjectLanguage))
            {
                return "The specified model namespace is invalid!";
            }

            return string.Empty;
        }
    }
}
