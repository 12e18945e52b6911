/*
 * Code-behind for the UniCal view, which only loads its markup.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.E7650Calibration.Views
{
    public partial class UniCal7650View : UserControl
    {
        public UniCal7650View()
        {
            InitializeComponent();
        }
    }
}
