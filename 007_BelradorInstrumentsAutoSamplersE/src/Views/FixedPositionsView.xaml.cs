/*
 * Code-behind for the fixed positions view; its constructor only builds the layout defined in XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Belrador.Instruments.AutoSamplers.E7650.Views
{
  /// <summary>
  /// Interaction logic for FixedPositionsView.xaml
  /// </summary>
  public partial class FixedPositionsView : UserControl
  {
    public FixedPositionsView()
    {
      InitializeComponent();
    }
  }
}
