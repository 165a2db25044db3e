using System;
using System.Windows.Forms;

namespace %DefaultNamespace%
{
	/// <summary>
	/// A data entry form; the data form wizard lays out its controls, bound to the persistent
	/// class through an ObjectView.
	/// </summary>
	public partial class %ClassName% : Form
	{
		public %ClassName%()
		{
			InitializeComponent();
		}
	}
}
