/*
 * WPF pack URIs for the checked and unchecked images of the top-bar buttons. Each points at a PNG
 * compiled into the Belrador.Common.Modules assembly under Navigation/TopNavBar/Resources/Images.
 * A URI resolves only while a resource with exactly that path is built into that assembly, so
 * moving or renaming an image file breaks the matching constant.
 */
namespace Belrador.Common.Modules.Navigation.TopNavBar.Constants
{
    public static class ImageConstants
    {
        /// <summary>
        /// The three commas after "application:" are the pack URI form for the running application.
        /// The assembly is named explicitly, so the path resolves the same way from whichever
        /// assembly uses the constant.
        /// </summary>
        public const string TOP_MENU_CONDITIONER_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-off-2X.png";
        public const string TOP_MENU_CONDITIONER_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/conditioner-on-2X.png";
        /// <summary>
        /// Like DrawingImageConstants, these are const, so callers embed the string at build time
        /// and must be rebuilt after a path changes.
        /// </summary>
        public const string TOP_MENU_DILUTION_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-off-2X.png";
        public const string TOP_MENU_DILUTION_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/dilution-on-2X.png";
        /// <summary>
        /// Names follow the pattern button-off-2X.png and button-on-2X.png, in lower case, with
        /// words joined by a hyphen as in leak-check.
        /// </summary>
        public const string TOP_MENU_HOME_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-off-2X.png";
        public const string TOP_MENU_HOME_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/home-on-2X.png";
        public const string TOP_MENU_LEAKCHECK_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-off-2X.png";
        public const string TOP_MENU_LEAKCHECK_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/leak-check-on-2X.png";
        /// <summary>
        /// Conditioner and Method appear here but not in DrawingImageConstants, which has Analysis
        /// and SamplePrep instead.
        /// </summary>
        public const string TOP_MENU_METHOD_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-off-2X.png";
        public const string TOP_MENU_METHOD_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/method-on-2X.png";
        public const string TOP_MENU_MONITORS_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-off-2X.png";
        public const string TOP_MENU_MONITORS_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/monitors-on-2X.png";
        public const string TOP_MENU_REPORT_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-off-2X.png";
        public const string TOP_MENU_REPORT_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/report-on-2X.png";
        public const string TOP_MENU_SEQUENCE_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-off-2X.png";
        public const string TOP_MENU_SEQUENCE_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/sequence-on-2X.png";
        public const string TOP_MENU_SETTINGS_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-off-2X.png";
        public const string TOP_MENU_SETTINGS_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/settings-on-2X.png";
        public const string TOP_MENU_VASE_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-off-2X.png";
        public const string TOP_MENU_VASE_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/vase-on-2X.png";
        public const string TOP_MENU_VIEW_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-off-2X.png";
        public const string TOP_MENU_VIEW_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/view-on-2X.png";
        /// <summary>
        /// Unlike the other entries, the procedure pair names files without the -2X suffix, so
        /// those files must exist under exactly these names.
        /// </summary>
        public const string TOP_MENU_PROCEDURE_OFF = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-off.png";
        public const string TOP_MENU_PROCEDURE_ON = "pack://application:,,,/Belrador.Common.Modules;component/Navigation/TopNavBar/Resources/Images/procedure-on.png";
    }
}
