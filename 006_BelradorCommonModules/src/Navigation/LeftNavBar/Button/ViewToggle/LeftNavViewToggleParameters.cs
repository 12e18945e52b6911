/*
 * Describes a view-toggle button in the left nav bar. Every constructor passes true for canToggle
 * to the base. The two constructors without a command tag the item ViewToggle and leave Command
 * null, while the two that take an ICommand tag it ViewToggleCommand and store the command for
 * LeftNavViewToggle to execute when selection changes. Within each pair, the constructors differ
 * only in whether a hide-behavior monitor is forwarded. CreateLeftNavBarItem wraps these
 * parameters in a LeftNavViewToggle.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.ViewToggle {
	public sealed class LeftNavViewToggleParameters<TView> : LeftNavButtonParametersBase<TView> {
		#region Public Properties

		/// <summary>
		/// Set only by the command constructors and null otherwise; LeftNavViewToggle checks for
		/// null before executing it.
		/// </summary>
		public ICommand Command { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// groupId is optional and defaults to null here, unlike LeftNavNavigationParameters, where
		/// a Guid is required.
		/// </summary>
		public LeftNavViewToggleParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo, int index,
			string headerLine1, Guid? groupId = null,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.ViewToggle, navigationParentIds, navigatesTo, index, headerLine1, groupId, true, headerLine2, isSelectedByDefault) { }

		public LeftNavViewToggleParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo, int index,
			string headerLine1, Modules.HideBehavior.IHideBehaviorMonitor hideBehaviorMonitor, Guid? groupId = null,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.ViewToggle, navigationParentIds, navigatesTo, index, headerLine1, hideBehaviorMonitor, groupId, true, headerLine2, isSelectedByDefault) { }

		public LeftNavViewToggleParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo, int index,
			string headerLine1, ICommand command, Guid? groupId = null,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.ViewToggleCommand, navigationParentIds, navigatesTo, index, headerLine1, groupId, true, headerLine2, isSelectedByDefault) {
			Command = command;
		}

		public LeftNavViewToggleParameters(IEnumerable<Guid> navigationParentIds, TView navigatesTo, int index,
			string headerLine1, ICommand command, Modules.HideBehavior.IHideBehaviorMonitor hideBehaviorMonitor, Guid? groupId = null,
				string headerLine2 = null, bool isSelectedByDefault = false)
			: base(LeftNavItemType.ViewToggleCommand, navigationParentIds, navigatesTo, index, headerLine1, hideBehaviorMonitor, groupId, true, headerLine2, isSelectedByDefault) {
			Command = command;
		}

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// The created toggle reads Command back through these parameters whenever its selection
		/// changes.
		/// </summary>
		public override LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator) => new LeftNavViewToggle<TView>(eventAggregator, this);	

		#endregion
	}
}
