/*
 * Grid column whose cells show a "..." button that carries the row's data item as its command
 * parameter.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Brivabex.Views.Tabs.Sequence
{
	public class MethodButtonColumn : Telerik.Windows.Controls.GridViewColumn
	{
		public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
		{
			// A button already in the cell is reused, so Click is wired only once per new button,
			// but the parameter is set every time because the cell may now show another row.
			var button = cell.Content as RadButton;
			if (button == null)
			{
				button = new RadButton();
				button.Content = "...";

				button.Click += new RoutedEventHandler(button_Click);
			}

			button.CommandParameter = dataItem;
			return button;
		}

		private void button_Click(object sender, RoutedEventArgs e)
		{
			var ci = ((RadButton)sender).CommandParameter;
		}
	}
}
