/*
 * Describes a navigation button in the left nav bar. Both constructors tag the item
 * LeftNavItemType.Navigation and forward every value to LeftNavButtonParametersBase, and
 * CreateLeftNavBarItem builds a LeftNavNavigation that is handed these same parameters. canToggle
 * defaults to false, whereas the view-toggle parameters always pass true.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation {
	public sealed class LeftNavNavigationParameters<TView> : LeftNavButtonParametersBase<TView> {
		#region Constructors

		/// <summary>
		/// groupId is required and comes before index in this signature, but the base call receives
		/// it after headerLine1 (or after the monitor), so the positional order differs between the
		/// two.
		/// </summary>
		public LeftNavNavigationParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo ,Guid groupId,
			int index, string headerLine1, bool canToggle = false,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.Navigation, navigationParentIds, navigatesTo, index,
					headerLine1, groupId, canToggle, headerLine2, isSelectedByDefault) { }

		public LeftNavNavigationParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo, Guid groupId,
			int index,
			string headerLine1, Modules.HideBehavior.IHideBehaviorMonitor hideBehaviorMonitor, bool canToggle = false,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.Navigation, navigationParentIds, navigatesTo, index, headerLine1, hideBehaviorMonitor,
					groupId, canToggle,
					headerLine2, isSelectedByDefault) { }

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// The event aggregator goes to the new item; these parameters do not keep it.
		/// </summary>
		public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator) => new LeftNavNavigation<TView>(eventAggregator, this);

		#endregion
	}
}
