namespace Telerik.Data.Dsl
{
	#region DomainModelSerializer

	#pragma warning disable 1591 // Disable "Missing XML comment for publicly visible type or member" for the remainder of this file
	/// <summary>
	/// Serializes and deserializes models for the DomainModel domain-specific language.
	/// </summary>
	public class DomainModelSerializer : global::Telerik.Data.Dsl.DomainModelSerializerBase
	{
	}

	#pragma warning restore 1591 // Restore "Missing XML comment for publicly visible type or member"
	#endregion
}
