/*
 * Holds constants shared by the language classes: VB access modifiers, the "System." and "java."
 * prefixes, and VB's GetType name.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Model
{
	internal class LanguageDefs
	{
		public static string[] accessModifiersVB = new string[5] {"Public", "Protected", "Friend", "Protected Friend", "Private"};

		public const string SystemStr = "System.";
		public const string JavaStr = "java.";
		public const string VBGetType = "GetType";

		public LanguageDefs()
		{
		}
	}
}
