/*
 * Holds the display name, connection string and backend index for one connection entry in a combo
 * box list.
 */
namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	internal class ComboBoxConnectionItem
	{
		private string displayName;
		private string connectionString;
		private int backendIndex;

		public int BackendIndex
		{
			get
			{
				return this.backendIndex;
			}
			set
			{
				this.backendIndex = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return this.displayName;
			}
			set
			{
				this.displayName = value;
			}
		}

		public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
			set
			{
				this.connectionString = value;
			}
		}

		public ComboBoxConnectionItem(string displayName, string connString, int backend)
		{
			this.DisplayName = displayName;
			this.ConnectionString = connString;
			this.BackendIndex = backend;
		}
		
		/// <summary>
		/// Only the display name is returned, so a list that renders items through ToString shows
		/// that text and never the connection string.
		/// </summary>
		public override string ToString()
		{
			return this.DisplayName;
		}
	}
}
