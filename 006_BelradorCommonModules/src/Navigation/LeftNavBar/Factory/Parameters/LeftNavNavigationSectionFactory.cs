/*
 * Builds the parameter objects for the items of one left navigation bar section by passing each
 * request to a single LeftNavBarItemParametersFactory. Each call also passes the section's parent
 * ids and an order value. Top-level items take their order value from _Index, and each Create
 * method post-increments the counter it uses, so order follows call order. Sub-commands and
 * sub-command separators draw from a separate _SubIndex, which only ResetSubIndex sets back to
 * zero. Each item kind has an overload that also takes an IHideBehaviorMonitor and passes it
 * along. The returned parameters are not kept here, so the caller collects and arranges them.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.ViewToggle;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.MultiLineCommand;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.SingleLineCommand;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Command.CommandsContainerItem;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Separator;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Spacer;
using Belrador.Common.Modules.HideBehavior;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters
{
   /// <summary>
   /// TView is the type of the navigation target carried by navigation and view-toggle parameters;
   /// every other item kind ignores it.
   /// </summary>
   public sealed class LeftNavNavigationSectionFactory<TView>
   {
      #region Private Members
      /// <summary>
      /// Each instance owns one downstream factory, and every Create method below forwards to it.
      /// </summary>
      private readonly LeftNavBarItemParametersFactory _ParametersFactory = new LeftNavBarItemParametersFactory();
      /// <summary>
      /// Order value the next top-level item will receive. It is a public field, so outside code
      /// can read or overwrite it directly; CurrentIndex reads the same value.
      /// </summary>
      public int _Index = 0;
      /// <summary>
      /// Order value for sub-commands and sub-command separators only. It advances independently of
      /// _Index and starts at zero regardless of startingIndex.
      /// </summary>
      private int _SubIndex = 0;
      #endregion

      #region Constructors
      /// <summary>
      /// startingIndex becomes the order value of the first top-level item. For example, passing 4
      /// and then creating a spacer and a separator gives them 4 and 5.
      /// </summary>
      public LeftNavNavigationSectionFactory(IEnumerable<Guid> navigationParentIds, int startingIndex = 0)
      {
         // Stored as given, and the same sequence is handed to every item this instance creates.
         NavigationParentIds = navigationParentIds;
         _Index = startingIndex;
      }
      #endregion

      #region Properties
      #region CurrentIndex
      /// <summary>
      /// Equals startingIndex plus the number of top-level items created so far. For example, with
      /// a start of 2 and three items created, it reads 5. Sub-commands do not change it.
      /// </summary>
      public int CurrentIndex => _Index;
      #endregion
      public IEnumerable<Guid> NavigationParentIds { get; }
      #endregion

      #region Factory Methods
      #region LeftNavBarItemContainer
      /// <summary>
      /// Creates a file item container that has no children; this will not be clickable and will be
      /// highlighted to define a section of navigation items
      /// </summary>
      public LeftNavItemContainerParameters CreateEmptyFileContainer() => _ParametersFactory.CreateItemContainer(NavigationParentIds, _Index++, "FILE", null, null, false);

      /// <summary>
      /// Takes one top-level order value. Only the command, its header text and its parameter vary.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileLoadContainer(
         ICommand loadCommand,
         string loadHeader = "Load File",
         object loadCommandParameter = null) 
            => _ParametersFactory.CreateFileLoadContainer(NavigationParentIds, _Index++, loadCommand, loadHeader, loadCommandParameter);

      /// <summary>
      /// Same as the overload above, with the monitor also passed along.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileLoadContainer(
         ICommand loadCommand,
         IHideBehaviorMonitor hideBehaviorMonitor,
         string loadHeader = "Load File",
         object loadCommandParameter = null)
            => _ParametersFactory.CreateFileLoadContainer(NavigationParentIds, _Index++, loadCommand, hideBehaviorMonitor, loadHeader, loadCommandParameter);

      /// <summary>
      /// The whole load/save container takes a single top-level order value, even though it carries
      /// two commands.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileLoadSaveContainer(
         ICommand loadCommand, 
         ICommand saveCommand, 
         string loadHeader = "Load File", 
         string saveHeader = "Save File",
         object loadCommandParameter = null,
         object saveCommandParameter = null) 
            => _ParametersFactory.CreateFileLoadSaveContainer(NavigationParentIds, _Index++, loadCommand, saveCommand, loadHeader, saveHeader, loadCommandParameter, saveCommandParameter);

      /// <summary>
      /// Four commands share one order value. Only the new and load headers can be changed here,
      /// and no command parameters are passed.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileNewLoadSaveAsSaveContainer(
         ICommand newFileCommand,
         ICommand loadFileCommand,
         ICommand saveAsCommand,
         ICommand saveCommand,
         string newFileHeader = "New File",
         string loadFileHeader = "Load File")
            => _ParametersFactory.CreateFileNewLoadSaveAsSaveContainer(NavigationParentIds, _Index++, newFileCommand, loadFileCommand, saveAsCommand, saveCommand, newFileHeader, loadFileHeader);

      /// <summary>
      /// Load/save container with a hide monitor. Like the other overloads, it advances _Index by
      /// exactly one.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileLoadSaveContainer(
         ICommand loadCommand,
         ICommand saveCommand,
         IHideBehaviorMonitor hideBehaviorMonitor,
         string loadHeader = "Load File", 
         string saveHeader = "Save File",
         object loadCommandParameter = null,
         object saveCommandParameter = null) 
            => _ParametersFactory.CreateFileLoadSaveContainer(NavigationParentIds, _Index++, loadCommand, saveCommand, hideBehaviorMonitor, loadHeader, saveHeader, loadCommandParameter, saveCommandParameter);

      /// <summary>
      /// Save-only container, taking one top-level order value.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileSaveContainer(
         ICommand saveCommand,
         string saveHeader = "Save File",
         object saveCommandParameter = null) 
            => _ParametersFactory.CreateFileSaveContainer(NavigationParentIds, _Index++, saveCommand, saveHeader, saveCommandParameter);

      /// <summary>
      /// Save-only container with a hide monitor.
      /// </summary>
      public LeftNavItemContainerParameters CreateFileSaveContainer(
         ICommand saveCommand,
         IHideBehaviorMonitor hideBehaviorMonitor,
         string saveHeader = "Save File",
         object saveCommandParameter = null)
            => _ParametersFactory.CreateFileSaveContainer(NavigationParentIds, _Index++, saveCommand, hideBehaviorMonitor, saveHeader, saveCommandParameter);

      /// <summary>
      /// The children are built beforehand, so their order values come from whichever counter
      /// created them. For example, two sub-commands made first get 0 and 1 from _SubIndex, and
      /// this container then gets the current _Index value.
      /// </summary>
      public LeftNavItemContainerParameters CreateItemContainer(
         string header,
         IEnumerable<ILeftNavBarItemParameters> children = null,
         ICommand commandToMonitorForDisable = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateItemContainer(NavigationParentIds, _Index++, header, children, commandToMonitorForDisable, hideOnCommandDisable);

      /// <summary>
      /// Same container, with the monitor passed along with the children and the disable options.
      /// </summary>
      public LeftNavItemContainerParameters CreateItemContainer(
         string header,
         IHideBehaviorMonitor hideBehaviorMonitor,
         IEnumerable<ILeftNavBarItemParameters> children = null,
         ICommand commandToMonitorForDisable = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateItemContainer(NavigationParentIds, _Index++, header, hideBehaviorMonitor, children, commandToMonitorForDisable, hideOnCommandDisable);
      #endregion

      #region MultiLineCommand
      /// <summary>
      /// The command is shown with a two-line header. hideOnCommandDisable is passed along so the
      /// item can be hidden rather than only disabled when the command cannot run.
      /// </summary>
      public LeftNavMultiLineCommandParameters CreateMultiLineCommand(
         ICommand command,
         string headerLine1,
         string headerLine2,
         object commandParameter = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateMultiLineCommand(NavigationParentIds, _Index++, command, headerLine1, headerLine2, commandParameter, hideOnCommandDisable);

      /// <summary>
      /// Two-line command with a hide monitor, which takes one top-level order value.
      /// </summary>
      public LeftNavMultiLineCommandParameters CreateMultiLineCommand(
         ICommand command,
         string headerLine1,
         string headerLine2,
         IHideBehaviorMonitor hideBehaviorMonitor,
         object commandParameter = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateMultiLineCommand(NavigationParentIds, _Index++, command, headerLine1, headerLine2, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);
      #endregion

      #region NavigationButton
      /// <summary>
      /// Unlike CreateViewToggle, groupId is required here. canToggle, the second header line and
      /// default selection are optional and passed along unchanged.
      /// </summary>
      public LeftNavNavigationParameters<TView> CreateNavigation(
         TView navigatesTo, 
         Guid groupId, 
         string headerLine1, 
         bool canToggle = false, 
         string headerLine2 = null, 
         bool isSelectedByDefault = false) 
            => _ParametersFactory.CreateNavigation(NavigationParentIds, _Index++, navigatesTo, groupId, headerLine1, canToggle, headerLine2, isSelectedByDefault);

      /// <summary>
      /// Navigation item with a hide monitor. The argument order differs from the overload above,
      /// so named arguments help avoid swapping values.
      /// </summary>
      public LeftNavNavigationParameters<TView> CreateNavigation(
         TView navigatesTo,
         Guid groupId,
         string headerLine1,
         IHideBehaviorMonitor hideBehaviorMonitor,
         bool canToggle = false,
         string headerLine2 = null,
         bool isSelectedByDefault = false)
            => _ParametersFactory.CreateNavigation(NavigationParentIds, _Index++, navigatesTo, groupId, headerLine1, hideBehaviorMonitor,  canToggle, headerLine2, isSelectedByDefault);
      #endregion

      #region NormalSeparator
      /// <summary>
      /// Separators between top-level items use _Index, unlike CreateSubCommandSeparator, which
      /// uses _SubIndex.
      /// </summary>
      public LeftNavBarSeparatorParameters CreateNormalSeparator() => _ParametersFactory.CreateNormalSeparator(NavigationParentIds, _Index++);
      public LeftNavBarSeparatorParameters CreateNormalSeparator(IHideBehaviorMonitor hideBehaviorMonitor) => _ParametersFactory.CreateNormalSeparator(NavigationParentIds, _Index++, hideBehaviorMonitor);
      #endregion

      #region Spacer
      /// <summary>
      /// A spacer takes a top-level order value just like a visible item.
      /// </summary>
      public LeftNavBarSpacerParameters CreateSpacer() => _ParametersFactory.CreateSpacer(NavigationParentIds, _Index++);
      public LeftNavBarSpacerParameters CreateSpacer(IHideBehaviorMonitor hideBehaviorMonitor) => _ParametersFactory.CreateSpacer(NavigationParentIds, _Index++, hideBehaviorMonitor);
      #endregion

      #region SingleLineCommand
      /// <summary>
      /// One-line command taking one top-level order value.
      /// </summary>
      public LeftNavSingleLineCommandParameters CreateSingleLineCommand(
         ICommand command,
         string header,
         object commandParameter = null,
         bool hideOnCommandDisable = false) 
            => _ParametersFactory.CreateSingleLineCommand(NavigationParentIds, _Index++, command, header, commandParameter, hideOnCommandDisable);

      /// <summary>
      /// One-line command with a hide monitor.
      /// </summary>
      public LeftNavSingleLineCommandParameters CreateSingleLineCommand(
         ICommand command,
         string header,
         IHideBehaviorMonitor hideBehaviorMonitor,
         object commandParameter = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateSingleLineCommand(NavigationParentIds, _Index++, command, header, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);
      #endregion

      #region SubCommand
      /// <summary>
      /// Uses _SubIndex, so its order value does not relate to top-level items. For example,
      /// starting fresh, two sub-commands get 0 and 1 while _Index stays at startingIndex.
      /// </summary>
      public LeftNavSubCommandParameters CreateSubCommand(
         ICommand command,
         string header,
         object commandParameter = null,
         bool hideOnCommandDisable = false) 
            => _ParametersFactory.CreateSubCommand(NavigationParentIds, _SubIndex++, command, header, commandParameter, hideOnCommandDisable);

      /// <summary>
      /// Sub-command with a hide monitor, which also advances _SubIndex.
      /// </summary>
      public LeftNavSubCommandParameters CreateSubCommand(
         ICommand command,
         string header,
         IHideBehaviorMonitor hideBehaviorMonitor,
         object commandParameter = null,
         bool hideOnCommandDisable = false) 
            => _ParametersFactory.CreateSubCommand(NavigationParentIds, _SubIndex++, command, header, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);

      /// <summary>
      /// Touch sub-commands share _SubIndex with ordinary sub-commands, so mixing the two yields
      /// one continuous sequence.
      /// </summary>
      public LeftNavSubCommandParameters CreateTouchSubCommand(
         ICommand command,
         string header,
         object commandParameter = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateTouchSubCommand(NavigationParentIds, _SubIndex++, command, header, commandParameter, hideOnCommandDisable);

      /// <summary>
      /// Touch sub-command with a hide monitor.
      /// </summary>
      public LeftNavSubCommandParameters CreateTouchSubCommand(
         ICommand command,
         string header,
         IHideBehaviorMonitor hideBehaviorMonitor,
         object commandParameter = null,
         bool hideOnCommandDisable = false)
            => _ParametersFactory.CreateTouchSubCommand(NavigationParentIds, _SubIndex++, command, header, hideBehaviorMonitor, commandParameter, hideOnCommandDisable);
      #endregion

      #region SubCommandSeparator
      /// <summary>
      /// Shares _SubIndex with the sub-commands. A command, this separator and another command
      /// therefore get 0, 1 and 2.
      /// </summary>
      public LeftNavBarSeparatorParameters CreateSubCommandSeparator() => _ParametersFactory.CreateSubCommandSeparator(NavigationParentIds, _SubIndex++);
      public LeftNavBarSeparatorParameters CreateSubCommandSeparator(IHideBehaviorMonitor hideBehaviorMonitor) => _ParametersFactory.CreateSubCommandSeparator(NavigationParentIds, _SubIndex++, hideBehaviorMonitor);
      #endregion

      #region ViewToggleButton
      /// <summary>
      /// groupId is optional here and passed as null when omitted.
      /// </summary>
      public LeftNavViewToggleParameters<TView> CreateViewToggle(
         TView navigatesTo,
         string headerLine1,
         Guid? groupId = null,
         string headerLine2 = null,
         bool isSelectedByDefault = false)
            => _ParametersFactory.CreateViewToggle(NavigationParentIds, _Index++, navigatesTo, headerLine1, groupId, headerLine2, isSelectedByDefault);

      /// <summary>
      /// View toggle with a hide monitor, which takes one top-level order value.
      /// </summary>
      public LeftNavViewToggleParameters<TView> CreateViewToggle(
         TView navigatesTo,
         string headerLine1,
         IHideBehaviorMonitor hideBehaviorMonitor,
         Guid? groupId = null,
         string headerLine2 = null,
         bool isSelectedByDefault = false)
            => _ParametersFactory.CreateViewToggle(NavigationParentIds, _Index++, navigatesTo, headerLine1, hideBehaviorMonitor, groupId, headerLine2, isSelectedByDefault);

      /// <summary>
      /// Like CreateViewToggle, but also hands over a command to go with the target view.
      /// </summary>
      public LeftNavViewToggleParameters<TView> CreateViewToggleCommand(
         TView navigatesTo,
         string headerLine1,
         ICommand command,
         Guid? groupId = null,
         string headerLine2 = null,
         bool isSelectedByDefault = false)
            => _ParametersFactory.CreateViewToggleCommand(NavigationParentIds, _Index++, navigatesTo, headerLine1, command, groupId, headerLine2, isSelectedByDefault);

      /// <summary>
      /// Command view toggle with a hide monitor. The monitor comes after the command in the
      /// argument list.
      /// </summary>
      public LeftNavViewToggleParameters<TView> CreateViewToggleCommand(
         TView navigatesTo,
         string headerLine1,
         ICommand command,
         IHideBehaviorMonitor hideBehaviorMonitor,
         Guid? groupId = null,
         string headerLine2 = null,
         bool isSelectedByDefault = false)
            => _ParametersFactory.CreateViewToggleCommand(NavigationParentIds, _Index++, navigatesTo, headerLine1, command, hideBehaviorMonitor, groupId, headerLine2, isSelectedByDefault);
      #endregion
      #endregion

      #region Actions
      /// <summary>
      /// Call this between groups of sub-commands so the next group starts again at zero. Without
      /// it, numbering carries on: after three sub-commands (0, 1, 2), the next would get 3 instead
      /// of 0. _Index is left untouched.
      /// </summary>
      public void ResetSubIndex()
      {
         _SubIndex = 0;
      }
      #endregion
   }
}
