using System.Web.UI.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Design.DataSource
{
	/// <summary>
	/// Design-time support of the OpenAccessDataSource control; the settings of its dialog
	/// (DataSourceFormParameters) keep the designer they were opened for.
	/// </summary>
	public class OpenAccessDataSourceDesigner : DataSourceDesigner
	{
	}
}
