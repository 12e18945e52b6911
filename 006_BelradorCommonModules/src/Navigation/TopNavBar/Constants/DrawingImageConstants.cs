/*
 * Names for the checked and unchecked images of the top-bar buttons, with one _On and one _Off
 * string per button. Unlike ImageConstants, these are short names rather than resource URIs. The
 * set also differs: it has Analysis and SamplePrep but no Conditioner or Method.
 */
namespace Belrador.Common.Modules.Navigation.TopNavBar.Constants
{
    public static class DrawingImageConstants
    {
        /// <summary>
        /// Because these are const, each value is copied at build time into every assembly that
        /// reads it. A changed string only takes effect once those assemblies are rebuilt.
        /// </summary>
        public const string TOP_MENU_ANALYSIS_OFF = "Analysis_Off";
        public const string TOP_MENU_ANALYSIS_ON = "Analysis_On";
        public const string TOP_MENU_DILUTION_OFF = "Dilution_Off";
        public const string TOP_MENU_DILUTION_ON = "Dilution_On";
        public const string TOP_MENU_HOME_OFF = "Home_Off";
        public const string TOP_MENU_HOME_ON = "Home_On";
        public const string TOP_MENU_LEAKCHECK_OFF = "LeakCheck_Off";
        public const string TOP_MENU_LEAKCHECK_ON = "LeakCheck_On";
        public const string TOP_MENU_MONITORS_OFF = "Monitors_Off";
        public const string TOP_MENU_MONITORS_ON = "Monitors_On";
        public const string TOP_MENU_PROCEDURE_OFF = "Procedure_Off";
        public const string TOP_MENU_PROCEDURE_ON = "Procedure_On";
        public const string TOP_MENU_REPORT_OFF = "Report_Off";
        public const string TOP_MENU_REPORT_ON = "Report_On";
        public const string TOP_MENU_SAMPLEPREP_OFF = "SamplePrep_Off";
        public const string TOP_MENU_SAMPLEPREP_ON = "SamplePrep_On";
        public const string TOP_MENU_SEQUENCE_OFF = "Sequence_Off";
        public const string TOP_MENU_SEQUENCE_ON = "Sequence_On";
        public const string TOP_MENU_SETTINGS_OFF = "Settings_Off";
        public const string TOP_MENU_SETTINGS_ON = "Settings_On";
        public const string TOP_MENU_VASE_OFF = "Vase_Off";
        public const string TOP_MENU_VASE_ON = "Vase_On";
        public const string TOP_MENU_VIEW_OFF = "View_Off";
        public const string TOP_MENU_VIEW_ON = "View_On";
    }
}
