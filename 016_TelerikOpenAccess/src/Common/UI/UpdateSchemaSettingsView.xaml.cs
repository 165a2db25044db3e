/*
 * Code-behind for a WPF view serving as IUpdateSchemaSettingsView; the constructor loads its
 * markup, and the interface's DataContext forwards to the control's own DataContext.
 */
namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Interaction logic for UpdateSchemaSettingsView.xaml
	/// </summary>
	public partial class UpdateSchemaSettingsView : IUpdateSchemaSettingsView
	{
		public UpdateSchemaSettingsView()
		{
			this.InitializeComponent();
		}

		#region IDisplayView Members

		object IView.DataContext
		{
			get
			{
				return DataContext;
			}
			set
			{
				DataContext = value;
			}
		}

		#endregion
	}
}
