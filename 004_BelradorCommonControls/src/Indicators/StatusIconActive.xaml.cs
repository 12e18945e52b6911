using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
  /// <summary>
  /// Interaction logic for StatusIconActive.xaml
  /// </summary>
  public partial class StatusIconActive : UserControl
  {
    /// <summary>
    /// No bindable settings here; its appearance comes only from its XAML.
    /// </summary>
    public StatusIconActive()
    {
      InitializeComponent();
    }
  }
}
