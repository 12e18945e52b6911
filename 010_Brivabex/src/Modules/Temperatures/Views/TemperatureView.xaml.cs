using System.Windows.Controls;

namespace Brivabex.Modules.Temperatures.Views
{
    /// <summary>
    /// Interaction logic for TemperatureView.xaml
    /// </summary>
    public partial class TemperatureView : UserControl
    {
        /// <summary>
        /// Loads the markup in TemperatureView.xaml; without this call the view shows nothing.
        /// </summary>
        public TemperatureView()
        {
            InitializeComponent();
        }
    }
}
