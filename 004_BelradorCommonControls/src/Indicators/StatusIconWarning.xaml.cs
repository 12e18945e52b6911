using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
  /// <summary>
  /// Interaction logic for StatusIconWarning.xaml
  /// </summary>
  public partial class StatusIconWarning : UserControl
  {
    /// <summary>
    /// No bindable settings here; its appearance comes only from its XAML.
    /// </summary>
    public StatusIconWarning()
    {
      InitializeComponent();
    }
  }
}
