/*
 * Code-behind for the method temperatures view; the constructor only calls InitializeComponent,
 * which loads the paired XAML layout.
 */
#region Using Directives

using System.Windows.Controls;

using Telerik.Windows.Controls;

#endregion

namespace Brivabex.Modules.Methods.Views
{

    #region Using Statements

    #endregion

    public partial class MethodTemperaturesView : UserControl
    {
        #region Constructors

        public MethodTemperaturesView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
