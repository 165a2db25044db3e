using System;

namespace Telerik.OpenAccess.Sdk.Addin
{
	/// <summary>
	/// An error of the enhancement step as the build output lists it: it reads the properties by
	/// name, like those of the enhancer's own messages. Always an error, never a warning or info.
	/// </summary>
	[Serializable]
	internal class EnhancerError
	{
		public EnhancerError(string errorText) : this(null, errorText)
		{
		}

		public EnhancerError(string fileName, string errorText)
		{
			FileName = fileName;
			DetailedErrorMessage = errorText;
		}

		public string FileName { get; set; }
		public string DetailedErrorMessage { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public string Project { get; set; }
		public string ClassName { get; set; }
		public string MethodName { get; set; }
		public string HelpKeyword { get; set; }
		public bool IsWarning { get { return false; } }
		public bool IsInfo { get { return false; } }
	}
}
