/*
 * Holds the display name, full name and transient flag of one field; ProjectClass creates one for
 * each field of a persistent type and keys it by DisplayName.
 */
namespace Telerik.OpenAccess.Sdk.Addin.Model
{
	/// <summary>
	/// This structure represents a persistent class field.
	/// </summary>
	internal class ProjectClassField: IProjectClassOrField
	{
		readonly private bool     transient;
		readonly private string   displayName;
		readonly private string   fullName;


		public ProjectClassField(string displayName , 
			string fullName, bool transient)
		{
			this.displayName = displayName;
			this.fullName = fullName;
			this.transient = transient;
		}
		public string FullName
		{
			get
			{
				return fullName;
			}
		}
		public string DisplayName
		{
			get
			{
				return displayName;
			}
		}
		public bool Transient
		{
			get
			{
				return transient;
			}
		}
	}
}
