/*
 * Shared base of the translator interfaces, carrying the target language, C# or Visual Basic.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
	public interface ITranslatorBase
    {
        ProjectLanguage ProjectLanguage { get; set; }
    }
}
