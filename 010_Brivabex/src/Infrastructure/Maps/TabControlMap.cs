/*
 * Declares which Views are shown as tab items in the navigation tab control from the common
 * library. A single instance is built by the static constructor and exposed through Instance. The
 * private constructor registers seventeen views through the base class's MapViewToTabItem, each
 * with the same kind, ViewType.TabItem.
 */
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Navigation.TabControl.Map;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Maps
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    #region Tab Control Map

    /// <summary>
    /// Only the views listed here are mapped to tab items. The device diagnostics screens, which
    /// the VIEW toggles show inside the display, have no tab mapping here.
    /// </summary>
    internal sealed class TabControlMap : TabItemViewMapBase<Views>
    {
        //Static Constructor used for singleton instance, which is neeed since enum is binded in MainWindow.Xaml
        static TabControlMap()
        {
            // Runs once, on first use of the type, so Instance is set before any binding reads it;
            // with the constructor private, this is the only instance.
            Instance = new TabControlMap();
        }

        private TabControlMap()
        {
            // The five Method views below each get their own tab entry, although ViewModelMap
            // registers one shared view model for all five.
            MapViewToTabItem( Views.Sequence,           Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Display,            Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Configuration,      Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Override,           Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Temperatures,       Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.ValveCalibration,   Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Unical7200,         Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.Unical7650,         Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.UnicalTowers,       Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.MethodMIL,          Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.MethodTemperatures, Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.MethodFlowsVolume,  Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.MethodEvents,       Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.MethodOptions,      Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.LeakCheck,          Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            MapViewToTabItem( Views.FlowRate,           Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
            // Views.Diagnostics is the diagnostics tab; Diagnostics7032D, Diagnostics7200,
            // Diagnostics7650 and DiagnosticsTowers get view models in ViewModelMap but no entry
            // here.
            MapViewToTabItem( Views.Diagnostics,        Belrador.Common.Modules.Navigation.TabControl.Enums.ViewType.TabItem );
        }

        /// <summary>
        /// Get-only, so it is assigned only by the static constructor and never replaced
        /// afterwards.
        /// </summary>
        public static TabControlMap Instance { get; }
    }

    #endregion
}
