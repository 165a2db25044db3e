namespace Telerik.OpenAccess.Sdk.CodeModelWrapper
{
	using TeldaTor.metadata;

	/// <summary>
	/// The extension keys the code model wrapper writes into a class's metadata.
	/// </summary>
	public static class CMWNames
	{
		public const int OPTIMISTIC_LOCKING_EXT = MDStatics.OPTIMISTIC_LOCKING_EXT;
		public const int KEY_GENERATOR_EXT = MDStatics.KEY_GENERATOR_EXT;
		public const int FIELD_NAME_EXT = MDStatics.FIELD_NAME_EXT;
	}
}
