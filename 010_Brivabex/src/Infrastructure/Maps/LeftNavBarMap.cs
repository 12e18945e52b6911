/*
 * Builds the left navigation bar for five top-nav sections (sequence, view, method, leak check and
 * settings) and registers every button, menu container and view navigation with the base map
 * through AddMapItem. The constructor gives the process map, the view-model map and the shared
 * top-nav map to the base class, then calls one builder per top-nav button. Each builder asks the
 * base for a section factory tied to its button, looks up the processes and view models it needs
 * by enum key, and binds their commands to labelled entries. Many entries are shown or hidden
 * according to configuration properties through hide-behavior monitors, some of them combined into
 * aggregates. The settings builder uses helper methods that each register a navigation entry and
 * return its save entry, and it collects those save entries into one FILE container.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Map;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Navigation.Utils;
using Belrador.MVVM.Commands;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.BakeOut.Process;
using Brivabex.Modules.Cts.Process;
using Brivabex.Modules.Cts.SafetyProcess;
using Brivabex.Modules.E7650Calibration.ViewModels;
using Brivabex.Modules.IdleSetpoints.Process;
using Brivabex.Modules.Inj.Process;
using Brivabex.Modules.MorningSystem.Process;
using Brivabex.Modules.SixLTray.Process;
using Brivabex.Modules.UnicardCalibration.ViewModels;
using Brivabex.Modules.ValveCalibration.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;

namespace Brivabex.Infrastructure.Maps
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    /// <summary>
    /// Left-nav map keyed by ProcessType for processes and by the Views enum for view models and
    /// navigation targets.
    /// </summary>
    internal sealed class LeftNavBarMap : LeftNavBarMapBase<ProcessType, Views>
    {
        /// <summary>
        /// The maps passed in must already hold every process and view model that the builders
        /// below look up by key, because all lookups happen inside this constructor.
        /// </summary>
        internal LeftNavBarMap(ProcessMap processMap, ViewModelMap viewModelMap, BelradorCommand clearErrorCommand) : base(processMap, viewModelMap, TopNavBarMap.Instance)
        {
            // The five groups are built one after another in this order, and each one creates its
            // own section factory, so no group depends on objects built by another.
            this.AddSequenceLeftNavGroup();
            this.AddViewLeftNavGroup(clearErrorCommand);
            this.AddMethodLeftNavGroup();
            this.AddLeakCheckLeftNavGroup();
            this.AddSettingsLeftNavGroup();
        }

        /// <summary>
        /// Leak-check section: a FILE menu with save and export entries, followed by single-line
        /// and two-line command buttons taken from the leak-check process and its view model.
        /// </summary>
        private void AddLeakCheckLeftNavGroup()
        {
            // Factory for children of the LeakCheck top-nav button; every item in this section is
            // created from it.
            LeftNavNavigationSectionFactory<Views> parentFactory = base.GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.LeakCheck, 0);
            // One process instance supplies all buttons below; its StartCommand backs both RUN
            // LEAK CHECK and RUN FLUSH, which differ only in the LeakCheckModes value passed as
            // the command parameter.
            Modules.LeakCheck.Process.LeakCheckProcess leakCheckProcess = base.GetProcess<Modules.LeakCheck.Process.LeakCheckProcess>(ProcessType.LeakCheck);

            //createFileLoadSaveContainer
            LeftNavItemContainerParameters parameters = parentFactory.CreateItemContainer("FILE");

            // ExportCommand appears twice, once with "pdf" and once with "xls" as its parameter,
            // so a single command handles both formats and chooses by the string it receives.
            List<ILeftNavBarItemParameters> subParameters = new List<ILeftNavBarItemParameters>()
            {
                parentFactory.CreateSubCommand(leakCheckProcess.LeakCheckViewModel.SaveDefaultCommand, "Save Settings"),
                parentFactory.CreateSubCommandSeparator(),
                parentFactory.CreateSubCommand(leakCheckProcess.LeakCheckViewModel.ExportCommand, "Export as PDF", "pdf"),
                parentFactory.CreateSubCommand(leakCheckProcess.LeakCheckViewModel.ExportCommand, "Export as XLS", "xls"),
            };

            // Sub-entries are attached to the container before the container is registered, so the
            // map receives the FILE menu with its children already in place.
            parameters.AddChildren(subParameters);
            this.AddMapItem(parameters);

            //RUN LEAK CHECK
            this.AddMapItem(parentFactory.CreateSingleLineCommand(leakCheckProcess.StartCommand, "RUN LEAK CHECK", LeakCheckModes.LeakCheck));

            //RUN FLUSH
            this.AddMapItem(parentFactory.CreateSingleLineCommand(leakCheckProcess.StartCommand, "RUN FLUSH", LeakCheckModes.Flush));

            //SKIP
            this.AddMapItem(parentFactory.CreateSingleLineCommand(leakCheckProcess.SkipCommand, "SKIP"));

            //ABORT
            this.AddMapItem(parentFactory.CreateSingleLineCommand(leakCheckProcess.StopCommand, "ABORT"));

            //CLEAR
            this.AddMapItem(parentFactory.CreateSingleLineCommand(leakCheckProcess.LeakCheckViewModel.ClearCommand, "CLEAR"));

            //IMPORT SEQUENCE
            this.AddMapItem(parentFactory.CreateMultiLineCommand(leakCheckProcess.SequenceTableImportCommand, "IMPORT", "SEQUENCE"));
        }

        /// <summary>
        /// Method section: a load/save container followed by five view navigations whose visibility
        /// depends on the currently selected method type.
        /// </summary>
        private void AddMethodLeftNavGroup()
        {
            // Factory for children of the Method top-nav button.
            LeftNavNavigationSectionFactory<Views> parentFactory = base.GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Method, 0);
            // The master method view model is looked up under the MethodTemperatures key, and its
            // LoadAllCommand and SaveAllCommand serve the whole method group.
            Modules.Methods.ViewModels.MasterMethodViewModel methodViewModel = GetViewModel<Modules.Methods.ViewModels.MasterMethodViewModel>(Views.MethodTemperatures);

            //createFileLoadSaveContainer
            base.AddMapItem(parentFactory.CreateFileLoadSaveContainer(methodViewModel.LoadAllCommand, methodViewModel.SaveAllCommand, "Load Method", "Save Method"));

            // One id is shared by all five navigations below, so they are registered as members of
            // the same group.
            Guid idWithinGroup = GlobalGuidPool.Instance.GetNextUniqueGuid();

            // Built from MethodTypes.MIL and the CurrentSelectedMethod property with
            // ShowOnIdMatch, and used only by the MILLIONAIRE entry.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor millionaireMonitor = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Belrador.Common.Data.E7200.Enums.MethodTypes.MIL, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Methods.Models.MasterMethodModel.CurrentSelectedMethod));
            // Same value and property as the monitor above but with HideOnIdMatch, so the four
            // standard method views are configured as the opposite case of the MILLIONAIRE view.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor topAndMillionaireMonitor = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Belrador.Common.Data.E7200.Enums.MethodTypes.MIL, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.HideOnIdMatch, nameof(Brivabex.Modules.Methods.Models.MasterMethodModel.CurrentSelectedMethod));

            // MILLIONAIRE and TEMPERATURES are both marked selected by default, and their monitors
            // are built as opposites on the same property, which makes them alternative defaults
            // for the group.
            this.AddMapItem(parentFactory.CreateNavigation(Views.MethodMIL, idWithinGroup, "MILLIONAIRE", millionaireMonitor, false, isSelectedByDefault: true));
            this.AddMapItem(parentFactory.CreateNavigation(Views.MethodTemperatures, idWithinGroup, "TEMPERATURES", topAndMillionaireMonitor, false, isSelectedByDefault: true));
            // FLOWS/VOLUME, EVENTS and OPTIONS reuse the TEMPERATURES monitor, so they follow the
            // same rule for the selected method.
            this.AddMapItem(parentFactory.CreateNavigation(Views.MethodFlowsVolume, idWithinGroup, "FLOWS/VOLUME", topAndMillionaireMonitor, false));
            this.AddMapItem(parentFactory.CreateNavigation(Views.MethodEvents, idWithinGroup, "EVENTS", topAndMillionaireMonitor, false));
            this.AddMapItem(parentFactory.CreateNavigation(Views.MethodOptions, idWithinGroup, "OPTIONS", topAndMillionaireMonitor, false));
        }

        /// <summary>
        /// Sequence section: a RUN button, FILE and ADVANCED menus, clipboard-style edit buttons,
        /// and a real-time scheduling menu that depends on the configured 7200 type.
        /// </summary>
        private void AddSequenceLeftNavGroup()
        {
            // Factory for children of the Sequence top-nav button.
            LeftNavNavigationSectionFactory<Views> parentFactory = base.GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Sequence, 0);

            //sequence single line buttons
            this.AddMapItem(parentFactory.CreateSingleLineCommand(GetProcess<Modules.Sequence.Process.SequenceProcess>(ProcessType.Sequence).StartCommand, "RUN"));

            //Save controls in container
            LeftNavItemContainerParameters item = parentFactory.CreateItemContainer("FILE");
            // One sequence view model backs every file, edit, advanced and scheduling entry in
            // this section.
            Brivabex.Modules.Sequence.ViewModels.SequenceViewModel sequenceViewModel = GetViewModel<Modules.Sequence.ViewModels.SequenceViewModel>(Views.Sequence);
            // As in the leak-check section, one ExportCommand serves both export entries and
            // receives "pdf" or "xls" as its parameter.
            List<ILeftNavBarItemParameters> fileSubItems = new List<ILeftNavBarItemParameters>()
            {
                parentFactory.CreateSubCommand(sequenceViewModel.NewCommand, "New Sequence"),
                parentFactory.CreateSubCommand(sequenceViewModel.LoadCommand, "Load Sequence"),
                parentFactory.CreateSubCommand(sequenceViewModel.SaveCommand, "Save Sequence"),
                parentFactory.CreateSubCommandSeparator(),
                parentFactory.CreateSubCommand(sequenceViewModel.ExportCommand, "Export as PDF", "pdf"),
                parentFactory.CreateSubCommand(sequenceViewModel.ExportCommand, "Export as XLS", "xls"),
            };

            // Children are attached before the FILE container is registered.
            item.AddChildren(fileSubItems);
            this.AddMapItem(item);

            //cut, copy, paste, fill and inc
            this.AddMapItem(parentFactory.CreateSingleLineCommand(sequenceViewModel.CutCommand, "CUT"));
            // CUT, COPY, PASTE and FILL & INC are single-line buttons bound straight to the view
            // model's commands, with no parameter and no monitor.
            this.AddMapItem(parentFactory.CreateSingleLineCommand(sequenceViewModel.CopyCommand, "COPY"));
            this.AddMapItem(parentFactory.CreateSingleLineCommand(sequenceViewModel.PasteCommand, "PASTE"));
            this.AddMapItem(parentFactory.CreateSingleLineCommand(sequenceViewModel.FillAndIncrementCommand, "FILL & INC"));

            //advance
            LeftNavItemContainerParameters advanceItemParameters = parentFactory.CreateItemContainer("ADVANCED");
            // Row operations come first, then a separator, then the three advance commands (blank,
            // queue, repeat).
            List<ILeftNavBarItemParameters> advanceSubItems = new List<ILeftNavBarItemParameters>()
            {
                parentFactory.CreateSubCommand(sequenceViewModel.AppendCommand, "Append"),
                parentFactory.CreateSubCommand(sequenceViewModel.InsertCommand, "Insert"),
                parentFactory.CreateSubCommand(sequenceViewModel.DeleteCommand, "Delete"),
                parentFactory.CreateSubCommandSeparator(),

                parentFactory.CreateSubCommand(sequenceViewModel.AdvanceBlankCommand, "Blank"),
                parentFactory.CreateSubCommand(sequenceViewModel.AdvanceQueCommand, "Queue"),
                parentFactory.CreateSubCommand(sequenceViewModel.AdvanceRepeatCommand, "Repeat"),
            };

            // Attached before registration, as with the FILE container.
            advanceItemParameters.AddChildren(advanceSubItems);
            this.AddMapItem(advanceItemParameters);

            //real time sequence
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor hideBehaviorMonitor = 
                Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.E7200Types.Is7200CtsC2, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.E7200Value));

            // The whole SCHEDULE RT container carries the monitor built from
            // E7200Types.Is7200CtsC2 with ShowOnIdMatch on E7200Value, so its visibility follows
            // that single configuration value.
            LeftNavItemContainerParameters realTimeSequenceItemParameters = parentFactory.CreateItemContainer("SCHEDULE RT", hideBehaviorMonitor);
            // Every entry uses LoadRealTimeSequenceCommand; the clear entry passes the string "0"
            // and the others pass the integer hour count, for example 24 for the 24-hour schedule.
            List<ILeftNavBarItemParameters> realTimeSubItems = new List<ILeftNavBarItemParameters>()
            {
                parentFactory.CreateSubCommand(sequenceViewModel.LoadRealTimeSequenceCommand, "Clear All Scheduled Times", "0"),
                parentFactory.CreateSubCommandSeparator(),

                parentFactory.CreateSubCommand(sequenceViewModel.LoadRealTimeSequenceCommand, "Schedule 1 hour intervals for 24 Hours",24),
                parentFactory.CreateSubCommand(sequenceViewModel.LoadRealTimeSequenceCommand, "Schedule 1 hour intervals for 16 Hours",16),
                parentFactory.CreateSubCommand(sequenceViewModel.LoadRealTimeSequenceCommand, "Schedule 1 hour intervals for 12 Hours",12),
                parentFactory.CreateSubCommand(sequenceViewModel.LoadRealTimeSequenceCommand, "Schedule 1 hour intervals for 8 Hours",8),

            };

            // Attached before the container is registered.
            realTimeSequenceItemParameters.AddChildren(realTimeSubItems);
            this.AddMapItem(realTimeSequenceItemParameters);
        }

        /// <summary>
        /// Settings section: each helper registers a navigation entry for one settings view, and
        /// the save entries returned by five of them become children of one FILE container
        /// registered at the end.
        /// </summary>
        private void AddSettingsLeftNavGroup()
        {
            // Factory for children of the Settings top-nav button; it is passed to every helper
            // below.
            LeftNavNavigationSectionFactory<Views> parentFactory = base.GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Settings, 0);
            // Shared group id passed to every settings navigation, so all of them belong to one
            // group.
            Guid topNavId = GlobalGuidPool.Instance.GetNextUniqueGuid();

            //createFileLoadSaveContainer
            LeftNavItemContainerParameters parameters = parentFactory.CreateItemContainer("FILE");

            // Collects the save entries returned by the helpers; its order follows the order of
            // the helper calls below.
            List<ILeftNavBarItemParameters> subParameters = new List<ILeftNavBarItemParameters>();

            //CONFIGURATION
            subParameters.AddRange(this.CreateConfigurationNavigation(parentFactory, topNavId, this.GetViewModel<Brivabex.Modules.Configuration.ViewModels.ConfigurationViewModel>(Views.Configuration).SaveDefaultCommand));

            //7200 CALIBRATION
            subParameters.AddRange(this.CreateSettingsUnical7200Navigation(parentFactory, topNavId, this.GetViewModel<UniCal7200ViewModel>(Views.Unical7200).SaveUnicardCalibrationCommand));

            //7650 CALIBRATION
            subParameters.AddRange(this.CreateSettingsUnical7650Navigation(parentFactory, topNavId));

            //TOWER CALIBRATION
            subParameters.AddRange(this.CreateSettingsUnicalTowersNavigation(parentFactory, topNavId, this.GetViewModel<UniCalTowersViewModel>(Views.UnicalTowers).SaveCalibrationDataCommand));

            //TEMPERATURES
            subParameters.AddRange(this.CreateSettingsTemperaturesNavigation(parentFactory, topNavId, this.GetViewModel<Modules.Temperatures.ViewModels.TemperaturesViewModel>(Views.Temperatures).SaveDefaultCommand));

            //OVERRIDE
            subParameters.AddRange(this.CreateSettingsOverrideNavigation(parentFactory, topNavId, this.GetViewModel<Modules.Override.ViewModels.TabOverrideViewModel>(Views.Override).OverrideViewModel.SaveDefaultCommand));

            //VALVE CALIBRATION
            subParameters.AddRange(this.CreateSettingsValvesCalibrationNavigation(parentFactory, topNavId, this.GetViewModel<TabValveCalibrationViewModel>(Views.ValveCalibration).ValvesCalibrationViewModel.SaveDefaultCommand));

            //FLOW RATE
            this.CreateSettingsFlowRatesNavigation(parentFactory, topNavId);

            //DIAGNOSTICS
            this.CreateSettingsDiagnosticsNavigation(parentFactory, topNavId);

            // The FILE container is registered only after every helper has registered its own
            // navigation entry, so it is added to the map after all settings navigations.
            parameters.AddChildren(subParameters);
            this.AddMapItem(parameters);
        }

        /// <summary>
        /// View section: a COMMANDS menu whose entries depend on the configured 7200 type, tray and
        /// inlets, followed by stop and skip buttons and diagnostic view toggles.
        /// </summary>
        private void AddViewLeftNavGroup(BelradorCommand clearErrorCommand)
        {
            // Factory for children of the View top-nav button.
            LeftNavNavigationSectionFactory<Views> topNavFactory = base.GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.View, 0);

            // Container that receives the start commands of the various processes plus Clear
            // Error.
            LeftNavItemContainerParameters parameters = topNavFactory.CreateItemContainer("COMMANDS");

            // Shared list of the two CTS 7200 types used by both multi-value monitors below.
            var e7200C2Types = new List<E7200Types>() { E7200Types.Is7200Cts, E7200Types.Is7200CtsC2 };
            // HideOnIdMatch over both CTS types, so entries using it are set up for configurations
            // whose E7200Value is neither CTS type.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor isOldCtsMonitor = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor(e7200C2Types, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.HideOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.E7200Value));
            // Same list with ShowOnIdMatch, the opposite of the monitor above, for entries that
            // apply only to the CTS types.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor isCtsMonitor = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor(e7200C2Types, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.E7200Value));

            //supress if 7200 CTS
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor suppressCTS = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.E7200Types.Is7200Cts, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.E7200Value));
            // ShowOnIdMatch on Is7200CtsC2 alone; together with the Is7200Cts monitor above and
            // the non-CTS monitor, it gives each of the three bake-out entries its own E7200Value
            // case.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor suppressCTS2 = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.E7200Types.Is7200CtsC2, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.E7200Value));

            //show if 6L Tray and 7650
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor is6LTray = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Belrador.Instruments.AutoSamplers.E7650.Models.Trays.TrayOptions.HS_LT900_006, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.TrayA));
            // Monitors inlet one for the 7650 type; it is also reused below for the 7650
            // diagnostics toggle.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor is7650 = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.InletTypes.E7650, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue));
            // Combines the tray A check and the inlet-one check into a single named aggregate
            // monitor.
            Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitor showIf6LTrayAnd7650 = Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitorFactory.Create("showIf6LTrayAnd7650");
            showIf6LTrayAnd7650.AddHideBehaviorMonitor(is6LTray);
            showIf6LTrayAnd7650.AddHideBehaviorMonitor(is7650);
            // IfAnyTrueHide decides the aggregate's result from its two child monitors, and both
            // the separator and the Verify 6L Tray entry below share it.
            showIf6LTrayAnd7650.SetAggregateHideBehavior(Belrador.Common.Modules.HideBehavior.AggregateHideBehavior.IfAnyTrueHide);

            // Each entry takes its StartCommand from a process looked up by key; the trailing
            // argument is the command parameter (for example 0, 1 or 2 for the three bake-out
            // variants, null for safety mode and injection).
            List<ILeftNavBarItemParameters> subParameters = new List<ILeftNavBarItemParameters>()
            {
                //idle
                topNavFactory.CreateSubCommand(GetProcess<IdleSetpointsProcess>(ProcessType.IdleSetpoints).StartCommand, "Idle"),

                //bake out
                topNavFactory.CreateSubCommand(GetProcess<BakeOutProcess>(ProcessType.BakeOut).StartCommand, "Bake Out", isOldCtsMonitor, 0),
                topNavFactory.CreateSubCommand(GetProcess<BakeOutProcess>(ProcessType.BakeOut).StartCommand, "CTS Bake Out", suppressCTS, 1),
                topNavFactory.CreateSubCommand(GetProcess<BakeOutProcess>(ProcessType.BakeOut).StartCommand, "C2 Bake Out", suppressCTS2, 2),

                //safety mode
                topNavFactory.CreateSubCommand(GetProcess<Modules.Cts.SafetyProcess.SafetyProcess>(ProcessType.Safety).StartCommand, "CTS Safety Mode", isCtsMonitor, null),

                //morning system condition
                topNavFactory.CreateSubCommand(GetProcess<MorningSystemProcess>(ProcessType.MorningSystem).StartCommand, "Morning System Condition", isCtsMonitor, 1),

                //auto leak check
                topNavFactory.CreateSubCommand(GetProcess<CtsLeakCheckProcess>(ProcessType.CtsLeakCheck).StartCommand, "Auto Leak Check", isCtsMonitor, 1),

                //inject
                topNavFactory.CreateSubCommandSeparator(isOldCtsMonitor),
                topNavFactory.CreateSubCommand(GetProcess<InjProcess>(ProcessType.Inj).StartCommand, "Start Injection", isOldCtsMonitor, null),
                topNavFactory.CreateSubCommandSeparator(showIf6LTrayAnd7650),
                topNavFactory.CreateSubCommand(GetProcess<SixLTrayProcess>(ProcessType.SixLTray).StartCommand, "Verify 6L Tray", showIf6LTrayAnd7650, Belrador.Common.Modules.HideBehavior.AggregateHideBehavior.IfAnyTrueHide),

                //clear error
                topNavFactory.CreateSubCommandSeparator(),
                topNavFactory.CreateSubCommand(clearErrorCommand, "Clear Error")
            };

            // Attached before the COMMANDS container is registered.
            parameters.AddChildren(subParameters);
            this.AddMapItem(parameters);

            //single lines and two lines
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<SixLTrayProcess>(ProcessType.SixLTray).StopCommand, "STOP", "VERIFY 6L TRAY"));
            // Each STOP button is bound to the StopCommand of the process that the matching
            // COMMANDS entry starts; two-line buttons split the label across the two strings.
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<BakeOutProcess>(ProcessType.BakeOut).StopCommand, "STOP", "BAKE OUT"));
            // Injection stop uses the same process instance as Start Injection above.
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<InjProcess>(ProcessType.Inj).StopCommand, "STOP", "INJECTION"));
            // Morning system condition stop, paired with the start entry in COMMANDS.
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<MorningSystemProcess>(ProcessType.MorningSystem).StopCommand, "STOP MORNING", "SYSTEM CONDITION"));
            // CTS safety mode stop, paired with the start entry in COMMANDS.
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<Modules.Cts.SafetyProcess.SafetyProcess>(ProcessType.Safety).StopCommand, "STOP CTS", "SAFETY MODE"));
            // CTS leak check stop, paired with the Auto Leak Check entry in COMMANDS.
            this.AddMapItem(topNavFactory.CreateMultiLineCommand(GetProcess<CtsLeakCheckProcess>(ProcessType.CtsLeakCheck).StopCommand, "STOP CTS", "LEAK CHECK"));
            // The sequence process supplies a plain STOP here, while its StartCommand is bound in
            // the Sequence section.
            this.AddMapItem(topNavFactory.CreateSingleLineCommand(GetProcess<Modules.Sequence.Process.SequenceProcess>(ProcessType.Sequence).StopCommand, "STOP"));

            // SKIP is taken from the same sequence process as the STOP above.
            this.AddMapItem(topNavFactory.CreateSingleLineCommand(GetProcess<Modules.Sequence.Process.SequenceProcess>(ProcessType.Sequence).SkipCommand, "SKIP"));

            //diagnostics views
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor is7410 = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.InletTypes.E7410, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue));
            // Shows the 7032D diagnostics toggle when inlet one is configured as E7032D.
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor is7032D = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.InletTypes.E7032D, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue));
            // Aggregate with one multi-value monitor per inlet; the name string passed here is the
            // same one used by the tower calibration helper.
            Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitor showIfRotarityOr7032 = Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitorFactory.Create("showIfAnyTowerOr7032");
            // Inlet one: shown when it is one of E7016CA2, E7016D or E7032.
            showIfRotarityOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D, InletTypes.E7032 }.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue)));
            // Inlet two, with the same three inlet types.
            showIfRotarityOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D, InletTypes.E7032}.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletTwoValue)));
            // Inlet three, with the same three inlet types.
            showIfRotarityOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D, InletTypes.E7032 }.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletThreeValue)));
            // IfAllTrueHide combines the three per-inlet monitors, so the result depends on all
            // three rather than on any single inlet.
            showIfRotarityOr7032.SetAggregateHideBehavior(Belrador.Common.Modules.HideBehavior.AggregateHideBehavior.IfAllTrueHide);

            // One id shared by all five diagnostic toggles, linking them as one group.
            Guid uniqueId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // The diagnostics view model is reached through the master display view model, which
            // is looked up without a Views key.
            Brivabex.Modules.Diagnostics.ViewModels.MasterDiagnosticsViewModel diagnosticsViewModel = GetViewModel<Modules.Display.ViewModels.MasterDisplayViewModel>().DisplayViewModel.MasterDiagnosticsViewModel;

            // The 7200 toggle has no monitor, so no configuration value is attached to its
            // visibility.
            this.AddMapItem(topNavFactory.CreateViewToggleCommand(Views.Diagnostics7200, "7200", diagnosticsViewModel.E7200Diagnostics.ViewToggleCommand, uniqueId));
            // Each remaining toggle pairs a diagnostics view with that view's own
            // ViewToggleCommand and a monitor for the matching inlet configuration.
            this.AddMapItem(topNavFactory.CreateViewToggleCommand(Views.Diagnostics7032D, "7032D", diagnosticsViewModel.E7032DDiagnostics.ViewToggleCommand, is7032D, uniqueId));
            this.AddMapItem(topNavFactory.CreateViewToggleCommand(Views.Diagnostics7410, "7410", diagnosticsViewModel.E7410Diagnostics.ViewToggleCommand, is7410, uniqueId));
            this.AddMapItem(topNavFactory.CreateViewToggleCommand(Views.Diagnostics7650, "7650", diagnosticsViewModel.E7650Diagnostics.ViewToggleCommand, is7650, uniqueId));
            // The rotary autosampler toggle uses the three-inlet aggregate built above.
            this.AddMapItem(topNavFactory.CreateViewToggleCommand(Views.DiagnosticsTowers, "ROTARY AS.", diagnosticsViewModel.E7016Diagnostics.ViewToggleCommand, showIfRotarityOr7032, uniqueId));
        }

        #region SubLevel Nav Builders

        /// <summary>
        /// Creates the configuration navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateConfigurationNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // The Configuration navigation is registered right away; the remaining positional
            // arguments are passed straight to the factory.
            LeftNavNavigationParameters<Views> configurationParams = parentFactory.CreateNavigation(Views.Configuration, groupId, "CONFIGURATION", false, null, true);
            this.AddMapItem(configurationParams);

            // A child-section factory keyed by the new entry's UniqueId, so the save entry is
            // created as a child of this navigation even though the caller puts it in the FILE
            // container.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(configurationParams.UniqueId, 0);
            List<ILeftNavBarItemParameters> subParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save Configuration"),
            };

            // Only the save entry is returned; the navigation itself is already in the map.
            return subParameters;
        }

        /// <summary>
        /// Registers the Diagnostics navigation and returns nothing, so it adds no entry to the
        /// settings FILE container.
        /// </summary>
        private void CreateSettingsDiagnosticsNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId)
        {
            LeftNavNavigationParameters<Views> diagnosticsParams = parentFactory.CreateNavigation(Views.Diagnostics, groupId, "DIAGNOSTICS");
            this.AddMapItem(diagnosticsParams);
        }
        /// <summary>
        /// Registers the Flow Rate navigation and, like Diagnostics, adds no FILE entry.
        /// </summary>
        private void CreateSettingsFlowRatesNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId)
        {
            LeftNavNavigationParameters<Views> flowRateparams = parentFactory.CreateNavigation(Views.FlowRate, groupId, "FLOW RATE");
            this.AddMapItem(flowRateparams);
        }

        /// <summary>
        /// Creates the override navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsOverrideNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // Registers the Override navigation before building its child factory from that
            // entry's UniqueId.
            LeftNavNavigationParameters<Views> configurationParams = parentFactory.CreateNavigation(Views.Override, groupId, "OVERRIDE");
            this.AddMapItem(configurationParams);

            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(configurationParams.UniqueId, 0);

            // Besides the save entry, this helper returns a separator and a Device Manager entry,
            // so three items reach the settings FILE container from here.
            List<ILeftNavBarItemParameters> subParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save Override"),
                subLeveFactory.CreateSubCommandSeparator(),
                subLeveFactory.CreateSubCommand(new BelradorCommand(o => Process.Start("devmgmt.msc")), "Device Manager")
            };

            // The returned list keeps the order save, separator, Device Manager.
            return subParameters;
        }

        /// <summary>
        /// Creates the temperatures navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsTemperaturesNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // Registers the Temperatures navigation; its child factory is keyed by this entry's
            // UniqueId.
            LeftNavNavigationParameters<Views> temperaturesParams = parentFactory.CreateNavigation(Views.Temperatures, groupId, "TEMPERATURES");
            this.AddMapItem(temperaturesParams);

            // Child factory for the entry just registered, used only for its save entry.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(temperaturesParams.UniqueId, 0);
            List<ILeftNavBarItemParameters> temperatureSubParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save Temperatures"),
            };

            // Returns the single save entry for the settings FILE container.
            return temperatureSubParameters;
        }

        /// <summary>
        /// Creates the 7200 calibration navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsUnical7200Navigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // Registers the 7200 calibration navigation with no monitor, so unlike the 7650 entry
            // no configuration value is attached to its visibility.
            LeftNavNavigationParameters<Views> unicardCalibrationParams = parentFactory.CreateNavigation(Views.Unical7200, groupId, "7200 CAL.");
            this.AddMapItem(unicardCalibrationParams);

            // Child factory keyed by the navigation's UniqueId, used to build the save entry.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(unicardCalibrationParams.UniqueId, 0);
            List<ILeftNavBarItemParameters> unicardCalibrationSubParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save 7200 Calibration"),
            };

            // Returns the single save entry for the settings FILE container.
            return unicardCalibrationSubParameters;
        }

        /// <summary>
        /// Creates the 7650 navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsUnical7650Navigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId)
        {
            // Prism CompositeCommand: running it runs every registered command, and it can run
            // only when all of them can.
            Prism.Commands.CompositeCommand saveCommand = new Prism.Commands.CompositeCommand();
            // The 7650 tab view model is looked up for each registration; all three calls use the
            // same Views.Unical7650 key.
            saveCommand.RegisterCommand(this.GetViewModel<Tab7650CalibrationViewModel>(Views.Unical7650).UniCal7650ViewModel.SaveUnicardCalibrationCommand);
            saveCommand.RegisterCommand(this.GetViewModel<Tab7650CalibrationViewModel>(Views.Unical7650).FixedPositionsViewModel.SaveDefaultCommand);
            saveCommand.RegisterCommand(this.GetViewModel<Tab7650CalibrationViewModel>(Views.Unical7650).ConfigurationViewModel.SaveDefaultCommand);

            //supress for non 7650
            Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitor is7650 = Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateSingleValueMonitor(Brivabex.Infrastructure.Enums.InletTypes.E7650, Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch, nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue));

            // The 7650 navigation carries an inlet-one E7650 monitor, built the same way as the
            // one in the View section but as a separate instance.
            LeftNavNavigationParameters<Views> params7650 = parentFactory.CreateNavigation(Views.Unical7650, groupId, "7650", is7650);
            this.AddMapItem(params7650);

            // Child factory keyed by this entry's UniqueId, used for the composite save entry.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(params7650.UniqueId, 0);
            List<ILeftNavBarItemParameters> unicardCalibrationSubParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save 7650"),
            };

            // Returns the one save entry, which runs all three registered save commands.
            return unicardCalibrationSubParameters;
        }

        /// <summary>
        /// Creates the rotary autosampler calibration navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsUnicalTowersNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // Aggregate with one multi-value monitor per inlet, registered under the same name as
            // the diagnostics aggregate in the View section.
            Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitor showIfAnyTowerOr7032 = Belrador.Common.Modules.HideBehavior.IAggregateHideBehaviorMonitorFactory.Create("showIfAnyTowerOr7032");
            // Inlets one and two accept E7016CA2, E7016D, E7032 and E7032D; the diagnostics
            // version leaves out E7032D.
            showIfAnyTowerOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D, InletTypes.E7032, InletTypes.E7032D }.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletOneValue)));
            showIfAnyTowerOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D, InletTypes.E7032, InletTypes.E7032D }.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletTwoValue)));
            // Inlet three accepts only the two E7016 types, a shorter list than for inlets one and
            // two.
            showIfAnyTowerOr7032.AddHideBehaviorMonitor(Belrador.Common.Modules.HideBehavior.IHideBehaviorMonitorFactory.CreateMultiValueMonitor
                                                        (new List<InletTypes> { InletTypes.E7016CA2, InletTypes.E7016D }.AsReadOnly(),
                                                        Belrador.Common.Modules.HideBehavior.IdMatchBehavior.ShowOnIdMatch,
                                                        nameof(Brivabex.Modules.Configuration.Models.IConfigurationModel.InletThreeValue)));
            // IfAllTrueHide combines all three inlet monitors into the single result used by the
            // navigation entry.
            showIfAnyTowerOr7032.SetAggregateHideBehavior(Belrador.Common.Modules.HideBehavior.AggregateHideBehavior.IfAllTrueHide);

            // The aggregate is passed by the named hideBehaviorMonitor argument; the other
            // optional factory arguments keep their defaults.
            LeftNavNavigationParameters<Views> towerLeftNavParameters = parentFactory.CreateNavigation(Views.UnicalTowers, groupId, "ROT. AS. CAL.", hideBehaviorMonitor: showIfAnyTowerOr7032);
            this.AddMapItem(towerLeftNavParameters);

            // Child factory keyed by the tower navigation's UniqueId, used for its save entry.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(towerLeftNavParameters.UniqueId, 0);
            List<ILeftNavBarItemParameters> towersCalibrationSubParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save Rotary Autosamplers Calibration"),
            };

            // Returns the single save entry for the settings FILE container.
            return towersCalibrationSubParameters;
        }

        /// <summary>
        /// Creates the valves calibration navigation tree including all subparameters.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsValvesCalibrationNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, Guid groupId, ICommand saveCommand)
        {
            // Registers the valves calibration navigation with no monitor.
            LeftNavNavigationParameters<Views> ValvesCalibrationParams = parentFactory.CreateNavigation(Views.ValveCalibration, groupId, "VALVES CAL.");
            this.AddMapItem(ValvesCalibrationParams);

            // Child factory keyed by this entry's UniqueId.
            LeftNavNavigationSectionFactory<Views> subLeveFactory = base.GetNewLeftNavChildSectionFactory(ValvesCalibrationParams.UniqueId, 0);
            List<ILeftNavBarItemParameters> valvesCalibrationSubParameters = new List<ILeftNavBarItemParameters>()
            {
                subLeveFactory.CreateSubCommand(saveCommand, "Save Valves Calibration"),
            };

            // Returns the single save entry for the settings FILE container.
            return valvesCalibrationSubParameters;
        }

        #endregion SubLevel Nav Builders
    }
}
