// Stand-in for Telerik UI for WPF (not served by the registry): the controls the program's XAML and
// code use, built on the plain WPF controls they extend.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadSlider : Slider
    {
    }

    /// <summary>
    /// A number box: the typed text gives its Value (none while the text is not a number), and a
    /// Value set from a binding shows as its text.
    /// </summary>
    public class RadMaskedNumericInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadMaskedNumericInput),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadMaskedNumericInput)d).OnValueChanged()));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        static double? Parse(string text) => double.TryParse(text, out var value) ? value : null;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Value = Parse(Text);
        }

        void OnValueChanged()
        {
            if (Parse(Text) != Value)
                Text = Value?.ToString() ?? string.Empty;
        }
    }

    public class RadMenuItem : MenuItem
    {
    }

    public class RadPanoramaItem : HeaderedContentControl
    {
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register(nameof(HeaderForeground), typeof(Brush), typeof(RadPanoramaItem));

        public static readonly DependencyProperty HeaderFontSizeProperty =
            DependencyProperty.Register(nameof(HeaderFontSize), typeof(double), typeof(RadPanoramaItem), new PropertyMetadata(SystemFonts.MessageFontSize));

        public Brush HeaderForeground
        {
            get { return (Brush)GetValue(HeaderForegroundProperty); }
            set { SetValue(HeaderForegroundProperty, value); }
        }

        public double HeaderFontSize
        {
            get { return (double)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }
    }

    /// <summary>
    /// A context menu attached to an element through RadContextMenu.ContextMenu.
    /// </summary>
    public class RadContextMenu : ContextMenu
    {
        public static new readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu),
                new PropertyMetadata(null, (d, e) => { if (d is FrameworkElement element) element.ContextMenu = (ContextMenu)e.NewValue; }));

        public static RadContextMenu GetContextMenu(DependencyObject element) => (RadContextMenu)element.GetValue(ContextMenuProperty);

        public static void SetContextMenu(DependencyObject element, RadContextMenu value) => element.SetValue(ContextMenuProperty, value);
    }

    /// <summary>
    /// The automation id, handed on to WPF's own automation properties.
    /// </summary>
    public static class AutomationProperties
    {
        public static readonly DependencyProperty AutomationIdProperty =
            DependencyProperty.RegisterAttached("AutomationId", typeof(string), typeof(AutomationProperties),
                new PropertyMetadata(null, (d, e) => System.Windows.Automation.AutomationProperties.SetAutomationId(d, (string)e.NewValue)));

        public static string GetAutomationId(DependencyObject element) => (string)element.GetValue(AutomationIdProperty);

        public static void SetAutomationId(DependencyObject element, string value) => element.SetValue(AutomationIdProperty, value);
    }
}
