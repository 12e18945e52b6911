/*
 * Code-behind for the method collection user control; it only builds the XAML-defined content
 * through InitializeComponent.
 */
namespace Belrador.Common.Modules.Method.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MethodCollectionView.xaml
    /// </summary>
    public partial class MethodCollectionView : UserControl
    {
        public MethodCollectionView()
        {
            InitializeComponent();
        }
    }
}
