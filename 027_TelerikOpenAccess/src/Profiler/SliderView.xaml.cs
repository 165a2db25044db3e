using System.Windows.Controls;

namespace Telerik.OpenAccess.Profiler
{
	/// <summary>
	/// Interaction logic for SliderView.xaml
	/// </summary>
	public partial class SliderView : UserControl, ISliderView
	{
		/// <summary>
		/// The behaviour comes from the XAML.
		/// </summary>
		public SliderView()
		{
			InitializeComponent();
		}
	}
}
