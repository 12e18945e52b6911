/*
 * Code-behind for the method user control. It exposes a bindable Title dependency property whose
 * value is "Method Title" until it is set or bound.
 */
namespace Belrador.Common.Modules.Method.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MethodView.xaml
    /// </summary>
    public partial class MethodView : UserControl
    {
        /// <summary>
        /// Registered as "Title" on MethodView. The CLR wrapper below goes through GetValue and
        /// SetValue, so bindings, styles and code all see the same value.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                                        "Title",
                                        typeof(string),
                                        typeof(MethodView),
                                        new PropertyMetadata("Method Title"));

        public MethodView()
        {
            InitializeComponent();
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }
}
