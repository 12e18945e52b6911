/*
 * A WPF user control exposes four values as dependency properties, so bindings, styles and XAML
 * attributes can set them as well as code. Each property is registered once for the type with its
 * default, and its CLR wrapper only forwards to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Controls
{
    /// <summary>
    /// Interaction logic for CalibrationItemView.xaml
    /// </summary>
    public partial class CalibrationItemView : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Until it is set, CustomName returns the default text "Custom Name".
        /// </summary>
        public static readonly DependencyProperty CustomNameProperty =
            DependencyProperty.Register("CustomName", typeof(string), typeof(CalibrationItemView),
                new PropertyMetadata("Custom Name"));

        /// <summary>
        /// The default must be the double literal 100.0, because an int default would fail
        /// registration against typeof(double).
        /// </summary>
        public static readonly DependencyProperty NameColumnMinWidthProperty =
            DependencyProperty.Register("NameColumnMinWidth", typeof(double), typeof(CalibrationItemView),
                new PropertyMetadata(100.0));

        public static readonly DependencyProperty UseCustomNameProperty =
            DependencyProperty.Register("UseCustomName", typeof(bool), typeof(CalibrationItemView),
                new PropertyMetadata(false));

        public static readonly DependencyProperty UseAdjustedValueProperty =
            DependencyProperty.Register("UseAdjustedValue", typeof(bool), typeof(CalibrationItemView),
                new PropertyMetadata(false));

        #endregion Dependency Properties

        public CalibrationItemView()
        {
            // InitializeComponent loads the control's markup.
            InitializeComponent();
        }

        #region Properties

        public string CustomName
        {
            // Keep wrappers as plain forwards, because bindings and XAML call SetValue directly
            // and skip any logic added here.
            get { return (string)GetValue(CustomNameProperty); }
            set { SetValue(CustomNameProperty, value); }
        }

        public double NameColumnMinWidth
        {
            get { return (double)GetValue(NameColumnMinWidthProperty); }
            set { SetValue(NameColumnMinWidthProperty, value); }
        }

        public bool UseAdjustedValue
        {
            get { return (bool)GetValue(UseAdjustedValueProperty); }
            set { SetValue(UseAdjustedValueProperty, value); }
        }

        public bool UseCustomName
        {
            get { return (bool)GetValue(UseCustomNameProperty); }
            set { SetValue(UseCustomNameProperty, value); }
        }

        #endregion Properties
    }
}
