/*
 * Code-behind for the tabbed MIL method view; the constructor only calls InitializeComponent,
 * which loads the paired XAML layout.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;


#endregion

namespace Brivabex.Modules.Methods.Views.Mil
{
    #region Using Statements

    #endregion

    public partial class TabMilMethodView : UserControl
    {
        #region Constructors

        public TabMilMethodView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
