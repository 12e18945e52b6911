/*
 * Code-behind that only loads the configuration view's XAML when constructed.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Configuration.Views {

  public partial class ConfigurationView : UserControl {
    public ConfigurationView() {
      InitializeComponent();
    }
  }
}
