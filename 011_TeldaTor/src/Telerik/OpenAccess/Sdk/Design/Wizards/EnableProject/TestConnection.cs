using System;
using System.Data.Common;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// A modeless window that opens a connection with the wizard's design-time settings and shows
	/// the server's version, or the error the provider gave.
	/// </summary>
	public class TestConnection : Form
	{
		private readonly Label result = new Label();
		private Parameters parameters;

		public TestConnection()
		{
			this.result.Dock = DockStyle.Fill;
			this.Controls.Add(this.result);
			this.StartPosition = FormStartPosition.Manual;
		}

		public Parameters Parameters
		{
			get { return this.parameters; }
			set
			{
				this.parameters = value;
				this.result.Text = Test(value);
			}
		}

		private static string Test(Parameters parameters)
		{
			try
			{
				string provider = parameters.DesignTimeProviderInvariantName ?? string.Empty;
				DbProviderFactory factory = provider.IndexOf("MySql", StringComparison.OrdinalIgnoreCase) >= 0
					? MySqlConnector.MySqlConnectorFactory.Instance
					: DbProviderFactories.GetFactory(provider);
				using (DbConnection connection = factory.CreateConnection())
				{
					connection.ConnectionString = parameters.DesignTimeConnectionString;
					connection.Open();
					return connection.ServerVersion;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
