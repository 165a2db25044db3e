/*
 * Validates a proposed .rlinq file name and namespace against the project's language, returning
 * each result as a string.
 */
namespace Telerik.OpenAccess.Converters.Common.Validation
{
    public interface IWizardSettingsValidationHelper
    {
        string ValidateRlinqName(string rlinqFileName, string selectedFileForConversionProjectLanguage);
        string ValidateNamespace(string @namespace, string selectedFileForConversionProjectLanguage);
    }
}
