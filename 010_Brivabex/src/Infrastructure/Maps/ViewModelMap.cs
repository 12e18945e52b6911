/*
 * Creates the view model for each Views key and registers it with AddMapItem from
 * ViewModelMapBase. Some objects are shared: one method view model serves all five method views,
 * and one diagnostics view model supplies the four device diagnostics views and is also passed
 * into the display view model, so it has to be built before the display. Configuration and
 * Sequence reuse the view models Core already holds. The method, diagnostics, display and UniCal
 * 7200 objects instead each get their own ShallowCloneOfUnderLyingModel result rather than the
 * configuration view model itself.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels;
using Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process;
using Brivabex.Modules.Diagnostics.ViewModels;
using Brivabex.Modules.Display.ViewModels;
using Brivabex.Modules.E7650Calibration.ViewModels;
using Brivabex.Modules.FlowRate.ViewModels;
using Brivabex.Modules.LeakCheck.Process;
using Brivabex.Modules.LeakCheck.ViewModels;
using Brivabex.Modules.Methods.ViewModels;
using Brivabex.Modules.Override.ViewModels;
using Brivabex.Modules.Sequence.Process;
using Brivabex.Modules.Sequence.ViewModels;
using Brivabex.Modules.Temperatures.ViewModels;
using Brivabex.Modules.UnicardCalibration.ViewModels;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Brivabex.Models.Core;
using Brivabex.Models.Instruments;
using Prism.Events;

namespace Brivabex.Infrastructure.Maps
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    #region View Model Map

    internal sealed class ViewModelMap : ViewModelMapBase<Views>
    {
        internal ViewModelMap( IEventAggregator eventAggregator, Instrument instrument, Core core, FixedPositionsViewModel fixedPositionsViewModel )
        {
            //Configuration
            AddMapItem( Views.Configuration, core.ConfigurationViewModel );

            //Tabs
            AddMapItem( Views.Override, new TabOverrideViewModel( eventAggregator ) );

            //Method - one model instance
            var method = new MasterMethodViewModel( eventAggregator, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel() );
            // The default file is loaded once, on the shared instance, so all five method views
            // start from the same data.
            method.LoadDefaultFile();

            // The same object is registered under all five method keys, so a change made in one
            // method tab shows in the others.
            AddMapItem( Views.MethodTemperatures, method );
            AddMapItem( Views.MethodEvents, method );
            AddMapItem( Views.MethodFlowsVolume, method );
            AddMapItem( Views.MethodOptions, method );
            AddMapItem( Views.MethodMIL, method );

            //LeakCheck
            AddMapItem( Views.LeakCheck, new LeakCheckParametersViewModel( eventAggregator, core ) );

            //Sequence
            AddMapItem( Views.Sequence, core.SequenceViewModel );

            //Temperatures
            var temperatures = new TemperaturesViewModel( eventAggregator );
            temperatures.LoadDefaultFile();

            AddMapItem( Views.Temperatures, temperatures );

            // Gets its own cryotest process and configuration clone; the display view model built
            // below receives this same instance.
            var diagnosticsViewModel = new MasterDiagnosticsViewModel( eventAggregator, instrument, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), new MasterCryoTestProcess( eventAggregator, core ) );

            // Towers, 7200 and 7650 get sub-view-models exposed by the master diagnostics object,
            // while Diagnostics7032D gets the master object itself.
            AddMapItem( Views.DiagnosticsTowers, diagnosticsViewModel.E7016Diagnostics );
            AddMapItem( Views.Diagnostics7032D,  diagnosticsViewModel );
            AddMapItem( Views.Diagnostics7200,   diagnosticsViewModel.E7200Diagnostics );
            AddMapItem( Views.Diagnostics7650,   diagnosticsViewModel.E7650Diagnostics );

            //Display
            AddMapItem( Views.Display, new MasterDisplayViewModel( eventAggregator, 
                instrument, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(),diagnosticsViewModel ) );

            //Valve Calibration
            AddMapItem( Views.ValveCalibration, new TabValveCalibrationViewModel( eventAggregator, core ) );

            //FlowRate
            AddMapItem( Views.FlowRate, new TabFlowRateViewModel( eventAggregator, core ) );

            //Diagnostics
            AddMapItem( Views.Diagnostics, new TabDiagnosticsViewModel( eventAggregator, core ) );

            //Unical7200
            var controller = new UniCal7200Controller( eventAggregator, instrument, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel() );

            // The 7200 UniCal view model works through a controller holding its own configuration
            // clone, whereas the towers view takes the instrument directly.
            AddMapItem( Views.Unical7200, new UniCal7200ViewModel( eventAggregator, controller ) );
            AddMapItem( Views.UnicalTowers, new UniCalTowersViewModel( eventAggregator, instrument ) );

            // This UniCal7650ViewModel is not registered under any key; the 7650 calibration tab
            // wraps it with the caller's fixed positions view model and with Core's configuration
            // view model itself, not a clone.
            var sl7000Controller = new UniCal7650ViewModel(eventAggregator, instrument);
            AddMapItem( Views.Unical7650, new Tab7650CalibrationViewModel( eventAggregator, sl7000Controller, fixedPositionsViewModel, core.ConfigurationViewModel ) );
        }
    }

    #endregion
}
