/*
 * Defines the five top navigation buttons in a single instance built by the static constructor.
 * Sequence, View and LeakCheck are registered with RegisterButtonToView and tied to a view; Method
 * and Settings use RegisterButton and have no view of their own.
 */
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Maps
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    #region Top Nav Bar Map Base

    internal sealed class TopNavBarMap : TopNavBarMapBase<Views>
    {
        //Static Constructor used for singleton instance, which is neeed since enum is binded in MainWindow.Xaml
        static TopNavBarMap()
        {
            Instance = new TopNavBarMap();
        }

        private TopNavBarMap()
        {
            RegisterButtonToView( TopNavButtonType.Sequence, Views.Sequence, "SEQUENCE", null, true, false );
            // The VIEW button opens Views.Display, the tab that also hosts the device diagnostics
            // screens.
            RegisterButtonToView( TopNavButtonType.View, Views.Display, "VIEW", null, false, false );
            RegisterButton( TopNavButtonType.Method, "METHOD", null, false, false );
            RegisterButtonToView( TopNavButtonType.LeakCheck, Views.LeakCheck, "LEAK CHECK", null, false, false );
            RegisterButton( TopNavButtonType.Settings, "SETTINGS", null, false, true );
        }

        public static TopNavBarMap Instance { get; }
    }

    #endregion
}
