using System;
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Configuration.Views
{
    /// <summary>
    /// Interaction logic for TabConfigurationView.xaml
    /// </summary>
    public partial class TabConfigurationView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The constructor for the View of the
        /// Configuration Module/Tab
        /// </summary>
        public TabConfigurationView()
        {
            //Initialize Component: a method responsble for
            //using provided XAML code to composite
            //common .NET Framework classes, user actions
            //and other decalarations into a fully
            //alive Object/graphical representation
            InitializeComponent();
        }
    }
}
