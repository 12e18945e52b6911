using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
  /// <summary>
  /// Interaction logic for StatusIconComplete.xaml
  /// </summary>
  public partial class StatusIconComplete : UserControl
  {
    /// <summary>
    /// No bindable settings here; its appearance comes only from its XAML.
    /// </summary>
    public StatusIconComplete()
    {
      InitializeComponent();
    }
  }
}
