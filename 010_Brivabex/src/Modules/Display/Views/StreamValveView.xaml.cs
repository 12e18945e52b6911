/*
 * Code-behind for a user control that exposes a stream select position as text and a voltage as
 * dependency properties. The control's XAML and parent views can bind to both.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
    /// <summary>
    /// Interaction logic for StreamValveView.xaml
    /// </summary>
    public partial class StreamValveView : UserControl
    {
        /// <summary>
        /// Stored as a string, not an enum. An instance with no value set reports "1.5".
        /// </summary>
        public static readonly DependencyProperty StreamSelectPositionProperty =
            DependencyProperty.Register(nameof(StreamSelectPosition), typeof(string), typeof(StreamValveView), 
                new PropertyMetadata("1.5"));

        /// <summary>
        /// Defaults to 0.0. The metadata default must be a double literal, because an int 0 would
        /// not match the registered double type and registration would throw.
        /// </summary>
        public static readonly DependencyProperty StreamVoltageProperty = DependencyProperty.Register(
            nameof(StreamVoltage), typeof(double), typeof(StreamValveView), new PropertyMetadata(0.0));

        public StreamValveView()
        {
            InitializeComponent();
        }

        public string StreamSelectPosition
        {
            get => (string)GetValue(StreamSelectPositionProperty);
            set => SetValue(StreamSelectPositionProperty, value);
        }

        public double StreamVoltage
        {
            get => (double)GetValue(StreamVoltageProperty);
            set => SetValue(StreamVoltageProperty, value);
        } 
    }
}
