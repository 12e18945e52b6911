/*
 * Code-behind for a trap valve control with three bindable dependency properties: the position as
 * a TrapValvePositions value, a separate position name string, and a voltage. The two position
 * properties are independent. Nothing here keeps the name in step with the enum, so whoever binds
 * them must supply both.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for TrapValveView.xaml
    /// </summary>
    public partial class TrapValveView : UserControl
    {
        /// <summary>
        /// With no value set, it reports TrapValvePositions.Unknown.
        /// </summary>
        public static readonly DependencyProperty TrapSelectPositionProperty =
            DependencyProperty.Register(nameof(TrapSelectPosition), typeof(TrapValvePositions), typeof(TrapValveView), new PropertyMetadata(TrapValvePositions.Unknown));

        /// <summary>
        /// Defaults to the text "Unknown", which matches the enum default only by spelling.
        /// </summary>
        public static readonly DependencyProperty TrapValvePositionNameProperty =
            DependencyProperty.Register(nameof(TrapValvePositionName), typeof(string), typeof(TrapValveView), new PropertyMetadata("Unknown"));

        /// <summary>
        /// The double literal 0.0 matches the registered type; an int default would make
        /// registration throw.
        /// </summary>
        public static readonly DependencyProperty TrapVoltageProperty =
            DependencyProperty.Register(nameof(TrapVoltage), typeof(double), typeof(TrapValveView), new PropertyMetadata(0.0));

        public TrapValveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These CLR wrappers only call GetValue and SetValue. Bindings and styles set values
        /// through the dependency property system without running these accessors, so logic added
        /// here would be skipped.
        /// </summary>
        public TrapValvePositions TrapSelectPosition
        {
            get => (TrapValvePositions)GetValue(TrapSelectPositionProperty);
            set => SetValue(TrapSelectPositionProperty, value);
        }

        public string TrapValvePositionName
        {
            get => (string)GetValue(TrapValvePositionNameProperty);
            set => SetValue(TrapValvePositionNameProperty, value);
        }

        public double TrapVoltage
        {
            get => (double)GetValue(TrapVoltageProperty);
            set => SetValue(TrapVoltageProperty, value);
        }
    }
}
