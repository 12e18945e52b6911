/*
 * Chooses a row style for sequence items; anything that is not a SequenceItem gets the enabled
 * style.
 */
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Modules.Sequence.Models;
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Views.Tabs.Sequence
{
	public class IsEnabledStyle : StyleSelector
	{
		public Style IsEnabled { get; set; }
		public Style IsNotEnabled { get; set; }
		public Style IsRunning { get; set; }

		public override Style SelectStyle(object item, DependencyObject container)
		{
			var sequenceItem = item as SequenceItem;
			if (sequenceItem == null)
				return IsEnabled;

			// Status is checked before IsEnabled, so a running item shows as running even if it is
			// disabled.
			if (sequenceItem.Status == SequenceStatus.Running)
				return IsRunning;

			if (sequenceItem.IsEnabled)
				return IsEnabled;

			return IsNotEnabled;
		}
	}
}
