/*
 * Code-behind for the MPT options view; its constructor only calls InitializeComponent, which
 * loads the XAML-defined layout.
 */
#region Using Directives

using System.Windows.Controls;

using Telerik.Windows.Controls;

#endregion

namespace Brivabex.Modules.Methods.Views.Mpt
{

    #region Using Statements

    #endregion

    public partial class MptOptionsView : UserControl
    {
        #region Constructors

        public MptOptionsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
