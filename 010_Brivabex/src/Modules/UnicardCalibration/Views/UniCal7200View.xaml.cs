using System.Windows.Controls;

namespace Brivabex.Modules.UnicardCalibration.Views
{
    /// <summary>
    /// Interaction logic for Unical7200View
    /// </summary>
    public partial class UniCal7200View : UserControl
    {
        /// <summary>
        /// View for 7200 calibration; it has no content.
        /// </summary>
        public UniCal7200View()
        {
            InitializeComponent();
        }
    }
}
