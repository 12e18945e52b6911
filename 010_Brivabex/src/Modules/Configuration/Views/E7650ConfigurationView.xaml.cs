/*
 * Code-behind that only loads the E7650 configuration view's XAML when constructed.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Configuration.Views {
 
  public partial class E7650ConfigurationView : UserControl {
    public E7650ConfigurationView() {
      InitializeComponent();
    }
  }
}
