/*
 * Code-behind for a WPF user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
	public partial class Diagnostics7200TemperatureView : UserControl
	{
		public Diagnostics7200TemperatureView()
		{
			InitializeComponent();
		}
	}
}
