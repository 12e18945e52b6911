/*
 * Code-behind for the sequence tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Brivabex.Views.Tabs.Sequence
{
	public partial class TabSequenceView : UserControl
	{
		public TabSequenceView()
		{
			InitializeComponent();
		}
	}
}
