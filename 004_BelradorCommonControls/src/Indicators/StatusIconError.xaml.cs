using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
    /// <summary>
    /// Interaction logic for StatusIconError.xaml
    /// </summary>
    public partial class StatusIconError : UserControl
  {
    /// <summary>
    /// No bindable settings here; its appearance comes only from its XAML.
    /// </summary>
    public StatusIconError()
    {
      InitializeComponent();
    }
  }
}
