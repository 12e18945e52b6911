using System.Windows.Controls;

namespace Brivabex.Modules.UnicardCalibration.Views
{
    /// <summary>
    /// Interaction logic for UnicalTowersView
    /// </summary>
    public partial class UniCalTowersView : UserControl
    {
        /// <summary>
        /// View for tower calibration; it has no content.
        /// </summary>
        public UniCalTowersView()
        {
            InitializeComponent();
        }
    }
}
