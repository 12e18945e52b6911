/*
 * User control that loads its markup and exposes one dependency property, NameColumnMinWidth, so a
 * host can set, style or bind it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Controls
{
    public partial class CalibrationItemsView : UserControl
    {
        public CalibrationItemsView()
        {
            this.InitializeComponent();
        }

        public double NameColumnMinWidth
        {
            get { return (double)this.GetValue(NameColumnMinWidthProperty); }
            set { this.SetValue(NameColumnMinWidthProperty, value); }
        }

        /// <summary>
        /// Registered with a default of 100.0; the wrapper property above only forwards to
        /// GetValue/SetValue, so bindings bypass any logic put there.
        /// </summary>
        public static readonly DependencyProperty NameColumnMinWidthProperty = DependencyProperty.Register("NameColumnMinWidth", typeof(double), typeof(CalibrationItemsView), new PropertyMetadata(100.0));
    }
}
