/*
 * Builds parameter objects for the left-nav item kinds used here: item containers, single-line,
 * multi-line and sub-commands, navigation buttons, view toggles, separators and spacers. Every
 * method but CreateFileNewLoadSaveAsSaveContainer comes in a pair, one that forwards a
 * hide-behavior monitor and one that does not. Apart from that, each method forwards its arguments
 * to the matching parameters constructor. The FILE helpers build a list of sub-commands indexed
 * from zero in list order and wrap it in a container headed "FILE". The factory has no fields, so
 * calls do not affect one another.
 */
using Belrador.Common.Modules.HideBehavior;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.ViewToggle;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.CommandsContainerItem;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.MultiLineCommand;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SingleLineCommand;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Separator;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Spacer;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters {
	public sealed class LeftNavBarItemParametersFactory {
		/// <summary>
		/// Builds an empty FILE container. The six arguments bind to the children overload of
		/// CreateItemContainer, so children and commandToMonitorForDisable are null and hiding on
		/// disable is off.
		/// </summary>
		public LeftNavItemContainerParameters CreateEmptyFileContainer(IEnumerable<Guid> navigationParentIds, int index) => CreateItemContainer(navigationParentIds, index, "FILE", default, default, false);

		/// <summary>
		/// Seven arguments select the monitor overload: the monitor is forwarded, while children
		/// and the monitored command stay null.
		/// </summary>
		public LeftNavItemContainerParameters CreateEmptyFileContainer(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor) => CreateItemContainer(navigationParentIds, index, "FILE", hideBehaviorMonitor, default, default, false);

		/// <summary>
		/// Wraps a single load sub-command at child index 0 in a FILE container. The child is given
		/// the container's own navigationParentIds. The six-argument CreateSubCommand call binds to
		/// the overload without a monitor, because an object-typed argument cannot convert to
		/// IHideBehaviorMonitor.
		/// </summary>
		public LeftNavItemContainerParameters CreateFileLoadContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand loadCommand, string loadHeader = "Load File", object loadCommandParameter = null) {
			// Child indices count from zero in list order, independently of the container's own
			// index.
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, loadCommand, loadHeader, loadCommandParameter, false),
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", children, default, false);
		}

		/// <summary>
		/// Only the container receives hideBehaviorMonitor; the load child is built through the
		/// plain CreateSubCommand overload and gets none.
		/// </summary>
		public LeftNavItemContainerParameters CreateFileLoadContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand loadCommand, IHideBehaviorMonitor hideBehaviorMonitor, string loadHeader = "Load File", object loadCommandParameter = null) {
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, loadCommand, loadHeader, loadCommandParameter, false),
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", hideBehaviorMonitor, children, default, false);
		}

		//     load save
		public LeftNavItemContainerParameters CreateFileLoadSaveContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand loadCommand, ICommand saveCommand, string loadHeader = "Load File",
			string saveHeader = "Save File", object loadCommandParameter = null, object saveCommandParameter = null) {
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, loadCommand, loadHeader, loadCommandParameter, false),
				CreateSubCommand(navigationParentIds, i++, saveCommand, saveHeader, saveCommandParameter, false)
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", children, default, false);
		}

		// new, load, save as, save
		public LeftNavItemContainerParameters CreateFileNewLoadSaveAsSaveContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand newFileCommand, ICommand loadFileCommand, ICommand saveAsCommand, ICommand saveCommand,
			string newFileHeader = "New File", string loadFileHeader = "Load File") {
			// Indices run from 0 to 3 in the order new, load, save as, save.
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, newFileCommand, newFileHeader, default, default, false),
				CreateSubCommand(navigationParentIds, i++, loadFileCommand, loadFileHeader, default, default, false),
				CreateSubCommand(navigationParentIds, i++, saveAsCommand, "Save As...", default, default, false),
				CreateSubCommand(navigationParentIds, i++, saveCommand, "Save...", default, default, false)
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", children, default, false);
		}

		/// <summary>
		/// Builds the same two children as the plain load/save helper; the monitor reaches only the
		/// container, not the load and save children.
		/// </summary>
		public LeftNavItemContainerParameters CreateFileLoadSaveContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand loadCommand, ICommand saveCommand, IHideBehaviorMonitor hideBehaviorMonitor, string loadHeader = "Load File",
			string saveHeader = "Save File", object loadCommandParameter = null, object saveCommandParameter = null) {
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, loadCommand, loadHeader, loadCommandParameter, false),
				CreateSubCommand(navigationParentIds, i++, saveCommand, saveHeader, saveCommandParameter, false)
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", hideBehaviorMonitor, children, default, false);
		}

		//     save
		public LeftNavItemContainerParameters CreateFileSaveContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand saveCommand, string saveHeader = "Save File", object saveCommandParameter = null) {
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, saveCommand, saveHeader, saveCommandParameter, false)
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", children, default, false);
		}

		/// <summary>
		/// As above, with the monitor applied to the container only.
		/// </summary>
		public LeftNavItemContainerParameters CreateFileSaveContainer(IEnumerable<Guid> navigationParentIds, int index,
			ICommand saveCommand, IHideBehaviorMonitor hideBehaviorMonitor, string saveHeader = "Save File", object saveCommandParameter = null) {
			int i = 0;
			var children = new List<LeftNavSubCommandParameters> {
				CreateSubCommand(navigationParentIds, i++, saveCommand, saveHeader, saveCommandParameter, false)
			};

			return CreateItemContainer(navigationParentIds, index, "FILE", hideBehaviorMonitor, children, default, false);
		}

		// generic
		public LeftNavItemContainerParameters CreateItemContainer(IEnumerable<Guid> navigationParentIds, int index,
			string headerLine1, IEnumerable<ILeftNavBarItemParameters> children = null,
				ICommand commandToMonitorForDisable = null, bool hideOnCommandDisable = false) =>
					new LeftNavItemContainerParameters(navigationParentIds, index, headerLine1, children, commandToMonitorForDisable, hideOnCommandDisable);

		/// <summary>
		/// In this variant the monitor parameter comes before children, so positional callers must
		/// place it fourth.
		/// </summary>
		public LeftNavItemContainerParameters CreateItemContainer(IEnumerable<Guid> navigationParentIds, int index,
			string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, IEnumerable<ILeftNavBarItemParameters> children = null, ICommand commandToMonitorForDisable = null, bool hideOnCommandDisable = false) =>
				new LeftNavItemContainerParameters(navigationParentIds, index, headerLine1, hideBehaviorMonitor, children, commandToMonitorForDisable, hideOnCommandDisable);

		/// <summary>
		/// A literal null passed as the sixth argument binds to the monitor overload below, because
		/// null converts better to IHideBehaviorMonitor than to object.
		/// </summary>
		public LeftNavMultiLineCommandParameters CreateMultiLineCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1, string headerLine2,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavMultiLineCommandParameters(navigationParentIds, index, command, headerLine1, headerLine2, commandParameter, hideOnCommandDisable);

		public LeftNavMultiLineCommandParameters CreateMultiLineCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1, string headerLine2, IHideBehaviorMonitor hideBehaviorMonitor,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavMultiLineCommandParameters(navigationParentIds, index, command, headerLine1, headerLine2, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);

		/// <summary>
		/// The factory takes index before navigatesTo, while the constructor takes navigatesTo,
		/// groupId and then index, so the reordering happens here and callers use the factory
		/// order. groupId has no default, unlike in CreateViewToggle.
		/// </summary>
		public LeftNavNavigationParameters<TView> CreateNavigation<TView>(IEnumerable<Guid> navigationParentIds, int index, TView navigatesTo, Guid groupId,
			string headerLine1, bool canToggle = false, string headerLine2 = null, bool isSelectedByDefault = false) =>
				new LeftNavNavigationParameters<TView>(navigationParentIds, navigatesTo, groupId, index, headerLine1, canToggle, headerLine2, isSelectedByDefault);

		/// <summary>
		/// Same reordering as above, with the monitor forwarded after headerLine1.
		/// </summary>
		public LeftNavNavigationParameters<TView> CreateNavigation<TView>(IEnumerable<Guid> navigationParentIds, int index, TView navigatesTo, Guid groupId,
			string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, bool canToggle = false, string headerLine2 = null,
				bool isSelectedByDefault = false) =>
					new LeftNavNavigationParameters<TView>(navigationParentIds, navigatesTo, groupId, index, headerLine1, hideBehaviorMonitor, canToggle, headerLine2, isSelectedByDefault);

		/// <summary>
		/// Builds the same parameters as CreateSubCommandSeparator; only the method name differs.
		/// </summary>
		public LeftNavBarSeparatorParameters CreateNormalSeparator(IEnumerable<Guid> navigationParentIds, int index) =>
					new LeftNavBarSeparatorParameters(navigationParentIds, index);

		public LeftNavBarSeparatorParameters CreateNormalSeparator(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor) =>
					new LeftNavBarSeparatorParameters(navigationParentIds, index, hideBehaviorMonitor);

		/// <summary>
		/// A call with a literal null as the fifth argument and nothing after it resolves to the
		/// monitor overload below, not to this one, because null converts better to
		/// IHideBehaviorMonitor than to object. The same holds for CreateSubCommand and
		/// CreateTouchSubCommand.
		/// </summary>
		public LeftNavSingleLineCommandParameters CreateSingleLineCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSingleLineCommandParameters(navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable);

		public LeftNavSingleLineCommandParameters CreateSingleLineCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSingleLineCommandParameters(navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);

		/// <summary>
		/// Spacers carry only the parent ids and the index, optionally with a monitor.
		/// </summary>
		public LeftNavBarSpacerParameters CreateSpacer(IEnumerable<Guid> navigationParentIds, int index) =>
					new LeftNavBarSpacerParameters(navigationParentIds, index);

		public LeftNavBarSpacerParameters CreateSpacer(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor) =>
					new LeftNavBarSpacerParameters(navigationParentIds, index, hideBehaviorMonitor);

		/// <summary>
		/// Identical to CreateTouchSubCommand except for the item type passed last, which is
		/// SubCommand here.
		/// </summary>
		public LeftNavSubCommandParameters CreateSubCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSubCommandParameters(navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable, LeftNavItemType.SubCommand);

		public LeftNavSubCommandParameters CreateSubCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSubCommandParameters(navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable, LeftNavItemType.SubCommand);

		/// <summary>
		/// Uses the same constructor and arguments as CreateNormalSeparator; sub-command separators
		/// get no distinct item type here.
		/// </summary>
		public LeftNavBarSeparatorParameters CreateSubCommandSeparator(IEnumerable<Guid> navigationParentIds, int index) =>
					new LeftNavBarSeparatorParameters(navigationParentIds, index);

		public LeftNavBarSeparatorParameters CreateSubCommandSeparator(IEnumerable<Guid> navigationParentIds, int index, IHideBehaviorMonitor hideBehaviorMonitor) =>
					new LeftNavBarSeparatorParameters(navigationParentIds, index, hideBehaviorMonitor);

		/// <summary>
		/// Passes LeftNavItemType.TouchSubCommand, which is the only difference from
		/// CreateSubCommand.
		/// </summary>
		public LeftNavSubCommandParameters CreateTouchSubCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSubCommandParameters(navigationParentIds, index, command, headerLine1, commandParameter, hideOnCommandDisable, LeftNavItemType.TouchSubCommand);

		public LeftNavSubCommandParameters CreateTouchSubCommand(IEnumerable<Guid> navigationParentIds, int index,
			ICommand command, string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor,
				object commandParameter = null, bool hideOnCommandDisable = false) =>
					new LeftNavSubCommandParameters(navigationParentIds, index, command, headerLine1, hideBehaviorMonitor, commandParameter, hideOnCommandDisable, LeftNavItemType.TouchSubCommand);

		/// <summary>
		/// Selects the constructor without a command, so the parameters are tagged ViewToggle and
		/// Command stays null; groupId defaults to null.
		/// </summary>
		public LeftNavViewToggleParameters<TView> CreateViewToggle<TView>(IEnumerable<Guid> navigationParentIds, int index, TView navigatesTo,
			string headerLine1, Guid? groupId = null, string headerLine2 = null,
				bool isSelectedByDefault = false) =>
					new LeftNavViewToggleParameters<TView>(navigationParentIds, navigatesTo, index, headerLine1, groupId, headerLine2, isSelectedByDefault);

		public LeftNavViewToggleParameters<TView> CreateViewToggle<TView>(IEnumerable<Guid> navigationParentIds, int index, TView navigatesTo,
			string headerLine1, IHideBehaviorMonitor hideBehaviorMonitor, Guid? groupId = null, string headerLine2 = null,
				bool isSelectedByDefault = false) =>
					new LeftNavViewToggleParameters<TView>(navigationParentIds, navigatesTo, index, headerLine1, hideBehaviorMonitor, groupId, headerLine2, isSelectedByDefault);

		/// <summary>
		/// Selects the ICommand constructor, which tags the item ViewToggleCommand. The created
		/// LeftNavViewToggle executes this command from OnIsSelectedChanged, passing IsSelected.
		/// </summary>
		public LeftNavViewToggleParameters<TView> CreateViewToggleCommand<TView>(IEnumerable<Guid> navigationParentIds, int index,
			TView navigatesTo, string headerLine1, ICommand command, Guid? groupId = null, string headerLine2 = null,
				bool isSelectedByDefault = false) =>
					new LeftNavViewToggleParameters<TView>(navigationParentIds, navigatesTo, index, headerLine1, command, groupId, headerLine2, isSelectedByDefault);

		/// <summary>
		/// Places the monitor after command, matching the constructor's order.
		/// </summary>
		public LeftNavViewToggleParameters<TView> CreateViewToggleCommand<TView>(IEnumerable<Guid> navigationParentIds, int index,
			TView navigatesTo, string headerLine1, ICommand command, IHideBehaviorMonitor hideBehaviorMonitor, Guid? groupId = null, string headerLine2 = null,
				bool isSelectedByDefault = false) =>
					new LeftNavViewToggleParameters<TView>(navigationParentIds, navigatesTo, index, headerLine1, command, hideBehaviorMonitor, groupId, headerLine2, isSelectedByDefault);
	}
}
