/*
 * Code-behind for a XAML user control; its constructor does nothing beyond loading the markup
 * through InitializeComponent.
 */
using System.Windows.Controls;
using Belrador.SL2;

namespace Brivabex.Modules.Display.Views
{
  /// <summary>
  /// Interaction logic for MasterDisplayView.xaml
  /// </summary>
  public partial class MasterDisplayView : UserControl
  {
    #region Public Constructors

    public MasterDisplayView()
    {
      InitializeComponent();
    }

    #endregion Public Constructors
  }
}
