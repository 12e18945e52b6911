/*
 * Shows each row's one-based position in the grid's item list and redraws the column whenever
 * items are added or removed, so the numbers stay in order.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Brivabex.Views.Tabs.Sequence
{
	public class RowNumberColumn : Telerik.Windows.Controls.GridViewColumn
	{
		public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
		{
			var textBlock = cell.Content as TextBlock;
			if (textBlock == null)
			{
				textBlock = new TextBlock();
			}

			// With no grid attached there is no list to index, so a new cell stays blank and a
			// reused one keeps its old text.
			if (DataControl == null) return textBlock;

			// IndexOf is zero-based, so the first item shows "1"; an item not in the list gives -1
			// and shows "0".
			textBlock.Text = string.Format("{0}", DataControl.Items.IndexOf(dataItem) + 1);

			return textBlock;
		}

		protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
		{
			base.OnPropertyChanged(args);
			if (args.PropertyName == "DataControl")
			{
				if (DataControl != null && DataControl.Items != null)
				{
					DataControl.Items.CollectionChanged +=
					   (s, e) =>
					   {
						   // Only Add and Remove trigger Refresh; Move, Replace and Reset do not.
						   if (e.Action == NotifyCollectionChangedAction.Remove ||
							   e.Action == NotifyCollectionChangedAction.Add)
						   {
							   Refresh();
						   }
					   };

				}
			}
		}
	}
}
