/*
 * Sets only the CMLanguageVC GUID; every syntax member keeps the base defaults.
 */
namespace  Telerik.OpenAccess.Sdk.Addin.Model
{
	internal class LanguageVC : LanguageSupport
	{
		public override string Language
		{
			get 
			{
				return CMLanguageVC;
			}
		}
	}
}
