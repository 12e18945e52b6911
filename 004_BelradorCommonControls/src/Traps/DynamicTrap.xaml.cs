/*
 * A user control that turns the temperature in MyTemperature into the opacities of three named
 * rectangles. Above 40 only myRecRed is visible, below 20 only myRecBlue, and from 20 to 40 only
 * myRecBase.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Traps
{
  /// <summary>
  /// Interaction logic for DynamicTrap.xaml
  /// </summary>
  public partial class DynamicTrap : UserControl
  {
    public static readonly RoutedEvent MyTemperatureChangeEvent;
    public DynamicTrap()
    {
        InitializeComponent();
    }
    public static readonly DependencyProperty MyTemperatureProperty = DependencyProperty.Register(nameof(MyTemperature),
        typeof(double), typeof(DynamicTrap), new PropertyMetadata(Convert.ToDouble(0), OnMyTemperatureChanged));
    private static void OnMyTemperatureChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      (obj as DynamicTrap).OnMyTemperatureChanged(args);
    }
    private void OnMyTemperatureChanged(DependencyPropertyChangedEventArgs args)
    {
      
        // The value is rounded to int first, and each division by 20 or 5 is integer division, so
        // the steps are coarse. For example, 45 and 59 both give 2, which becomes opacity 0.2.
        int Value =Convert.ToInt32(args.NewValue);
        if (Value > 40)
        {
          myRecBase.Opacity = 0;
          myRecBlue.Opacity = 0;
          double val = Value / 20;
          double my = val / 10;
          myRecRed.Opacity = my;
        }
        else if ( Value < 20)
        {
          myRecBase.Opacity = 0;
          myRecRed.Opacity = 0;
          double val = Value / 20;
          double my =Math.Abs( val / 10);
          // Values from -19 to 19 give 0, so blue falls back to a faint 0.1 instead of vanishing.
          // A value of -40 gives 0.2.
          if (my > 0)
            myRecBlue.Opacity = my;
          else
            myRecBlue.Opacity = 0.1;
        }
        else if (Value >=20 & Value<=40)
        {
          // For example, 30 gives 6 and opacity 0.6, and 40 gives 0.8.
          double val = Value / 5;
          double my = Math.Abs(val / 10);
          myRecRed.Opacity = 0;
          myRecBlue.Opacity = 0;
          myRecBase.Opacity = my;
        }
    }
    public double MyTemperature
    {
        get { return Convert.ToDouble(GetValue(MyTemperatureProperty)); }
        set { SetValue(MyTemperatureProperty, value); }
    }
  }
}
