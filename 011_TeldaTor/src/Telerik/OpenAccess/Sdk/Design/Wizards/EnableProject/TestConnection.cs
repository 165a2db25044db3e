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

		/// <summary>
		/// Tests the connection string the user chose, else the server, database and login the page
		/// holds, with a provider of the chosen backend.
		/// </summary>
		private static string Test(Parameters parameters)
		{
			try
			{
				bool useConnectionString = parameters.UseConnectionString && !string.IsNullOrEmpty(parameters.DesignTimeConnectionString);
				string provider = useConnectionString
					? parameters.DesignTimeProviderInvariantName ?? string.Empty
					: ConnectionManager.GetProviderNameForBackend(parameters.BackendKind, parameters.DesignTimeProviderInvariantName);
				DbProviderFactory factory = provider.IndexOf("MySql", StringComparison.OrdinalIgnoreCase) >= 0
					? MySqlConnector.MySqlConnectorFactory.Instance
					: DbProviderFactories.GetFactory(provider);
				using (DbConnection connection = factory.CreateConnection())
				{
					connection.ConnectionString = useConnectionString ? parameters.DesignTimeConnectionString : GetConnectionString(factory, parameters);
					connection.Open();
					return connection.ServerVersion;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

		/// <summary>
		/// The page's server and database, with integrated security where it is ticked, else the
		/// page's user and password.
		/// </summary>
		private static string GetConnectionString(DbProviderFactory factory, Parameters parameters)
		{
			DbConnectionStringBuilder builder = factory.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
			builder["Server"] = parameters.LogicalServerName;
			builder["Database"] = parameters.Basename;
			if (parameters.IntegratedSecurity)
			{
				builder["Integrated Security"] = true;
			}
			else
			{
				builder["User ID"] = parameters.User;
				builder["Password"] = parameters.Password;
			}
			return builder.ConnectionString;
		}
	}
}
