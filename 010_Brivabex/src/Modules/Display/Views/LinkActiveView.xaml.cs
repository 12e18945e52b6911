using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for LinkActiveView.xaml
    /// </summary>
    public partial class LinkActiveLEDView : UserControl
    {
        /// <summary>
        /// The class name differs from the file name, so the XAML x:Class must name
        /// LinkActiveLEDView.
        /// </summary>
        public LinkActiveLEDView()
        {
            InitializeComponent();
        }
    }
}
