/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Diagnostics.Views
{
	public partial class Diagnostics7650MovementView : UserControl
	{
		public Diagnostics7650MovementView()
		{
			InitializeComponent();
		}
	}
}
