using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
  /// <summary>
  /// Interaction logic for StatusIconPending.xaml
  /// </summary>
  public partial class StatusIconPending : UserControl
  {
    /// <summary>
    /// No bindable settings here; its appearance comes only from its XAML.
    /// </summary>
    public StatusIconPending()
    {
      InitializeComponent();
    }
  }
}
