/*
 * Code-behind for the sequence grid; its clipboard handler cancels every copy or paste the grid
 * raises.
 */
using Telerik.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Data;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Brivabex.Views.Tabs.Sequence
{
	public partial class SequenceGridView : UserControl
	{
		public SequenceGridView()
		{
			InitializeComponent();
		}

		private void RadGridViewSequence_CopyPaste(object sender, GridViewClipboardEventArgs e)
		{
			e.Cancel = true;
		}
	}
}
