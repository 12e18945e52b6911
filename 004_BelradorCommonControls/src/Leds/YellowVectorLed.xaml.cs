/*
 * A user control that carries one bool dependency property, IsLEDOn, for its lamp state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Leds
{
  /// <summary>
  /// Interaction logic for YellowVectorLed.xaml
  /// </summary>
  public partial class YellowVectorLed : UserControl
  {
    public YellowVectorLed()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Defaults to false, so a new instance starts off until a binding or the setter changes it.
    /// </summary>
    public static readonly DependencyProperty IsLEDOnProperty =
      DependencyProperty.Register(nameof(IsLEDOn), typeof(bool), typeof(YellowVectorLed), new PropertyMetadata(false));

    public bool IsLEDOn
    {
      get
      {
        return (bool)GetValue(IsLEDOnProperty);
      }
      set
      {
        SetValue(IsLEDOnProperty, value);
      }
    }
  }
}
