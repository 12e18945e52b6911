/*
 * Code-behind for the MIL method view; its only code calls InitializeComponent to build the
 * XAML-defined layout.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace Brivabex.Modules.Methods.Views.Mil
{

    #region Using Statements

    #endregion

    public partial class MilMethodView : UserControl
    {
        #region Constructors

        public MilMethodView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
