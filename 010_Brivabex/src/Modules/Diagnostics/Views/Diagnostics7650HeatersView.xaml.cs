/*
 * Code-behind for a WPF user control; the constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
	public partial class Diagnostics7650HeatersView : UserControl
	{
		public Diagnostics7650HeatersView()
		{
			InitializeComponent();
		}
	}
}
