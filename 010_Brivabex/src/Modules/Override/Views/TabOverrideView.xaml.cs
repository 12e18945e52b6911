/*
 * Code-behind for the override tab view; the constructor only loads the component tree defined in
 * its markup.
 */
using System.Windows.Controls;

namespace Brivabex.Modules.Override.Views
{
  public partial class TabOverrideView : UserControl
  {
    #region Constructors

    public TabOverrideView()
    {
      InitializeComponent();
    }

    #endregion Constructors
  }
}
