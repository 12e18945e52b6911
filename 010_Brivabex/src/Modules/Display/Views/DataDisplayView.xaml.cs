/*
 * Code-behind for a XAML user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
  /// <summary>
  /// Interaction logic for DataDisplayView.xaml
  /// </summary>
  public partial class DataDisplayView : UserControl
  {
    #region Public Constructors

    public DataDisplayView()
    {
      InitializeComponent();
    }

    #endregion Public Constructors
  }
}
