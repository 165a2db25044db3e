namespace Telerik.OpenAccess.Sdk.Addin.VersionInfo
{
	/// <summary>
	/// One row of the product information grid: an assembly's name, version, file date and path.
	/// </summary>
	public class OneVersionInfo
	{
		public OneVersionInfo(string name, string version, string date, string path)
		{
			this.Name = name;
			this.Version = version;
			this.Date = date;
			this.Path = path;
		}

		public string Name { get; private set; }

		public string Version { get; private set; }

		public string Date { get; private set; }

		public string Path { get; private set; }
	}
}
