/*
 * Defines a configurable round LED control and the multi-value converter that chooses its fill.
 * VectorLed only stores four brushes and an on/off flag as dependency properties and has no
 * drawing logic in code. VectorLedIsOnToBrushConverter takes a flag, an on-brush and an off-brush
 * in that order and returns one of the two brushes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
  /// <summary>
  /// Interaction logic for VectorLed.xaml
  /// </summary>
  public partial class VectorLed : UserControl
  {
    public VectorLed()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The off and on fills both default to white, so until one of them is set the lamp looks the
    /// same in either state.
    /// </summary>
    public static readonly DependencyProperty FillOffBrushProperty =
      DependencyProperty.Register(nameof(FillOffBrush), typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));

    public Brush FillOffBrush
    {
      get
      {
        return (Brush)GetValue(FillOffBrushProperty);
      }
      set
      {
        SetValue(FillOffBrushProperty, value);
      }
    }

    public static readonly DependencyProperty FillOnBrushProperty =
      DependencyProperty.Register(nameof(FillOnBrush), typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));

    public Brush FillOnBrush
    {
      get
      {
        return (Brush)GetValue(FillOnBrushProperty);
      }
      set
      {
        SetValue(FillOnBrushProperty, value);
      }
    }

    public static readonly DependencyProperty InnerCircleBrushProperty =
      DependencyProperty.Register(nameof(InnerCircleBrush), typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.White)));

    public Brush InnerCircleBrush
    {
      get
      {
        return (Brush)GetValue(InnerCircleBrushProperty);
      }
      set
      {
        SetValue(InnerCircleBrushProperty, value);
      }
    }

    /// <summary>
    /// A plain bool flag that defaults to false. The converter below expects a bool like this as
    /// its first value.
    /// </summary>
    public static readonly DependencyProperty IsOnProperty =
      DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(VectorLed), new PropertyMetadata(false));

    public bool IsOn
    {
      get
      {
        return (bool)GetValue(IsOnProperty);
      }
      set
      {
        SetValue(IsOnProperty, value);
      }
    }

    /// <summary>
    /// The outer circle is the only brush that does not default to white; it starts gray.
    /// </summary>
    public static readonly DependencyProperty OuterCircleBrushProperty =
      DependencyProperty.Register(nameof(OuterCircleBrush), typeof(Brush), typeof(VectorLed), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

    public Brush OuterCircleBrush
    {
      get
      {
        return (Brush)GetValue(OuterCircleBrushProperty);
      }
      set
      {
        SetValue(OuterCircleBrushProperty, value);
      }
    }
  }

  public class VectorLedIsOnToBrushConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Bad input returns Binding.DoNothing instead of throwing, so the target keeps its current
      // brush while sources are unresolved or have the wrong type.
      if (values == null)
        return Binding.DoNothing;

      // Values after the third are ignored; for example { true, redBrush, greenBrush, extra }
      // returns redBrush.
      if (values.Count() < 3)
        return Binding.DoNothing;

      if (!(values[0] is bool))
        return Binding.DoNothing;

      if (!(values[1] is Brush))
        return Binding.DoNothing;

      if (!(values[2] is Brush))
        return Binding.DoNothing;

      bool IsOn = (bool)values[0];
      Brush onbrush = (Brush)values[1];
      Brush offbrush = (Brush)values[2];

      if (IsOn == true)
        return onbrush;

      return offbrush;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      // Returns one Binding.DoNothing for each target type, so a value pushed back from the target
      // changes no source. With two sources the result is { DoNothing, DoNothing }.
      object[] results = new object[targetTypes.Count()];
      for (int i = 0; i < targetTypes.Count(); i++)
        results[i] = Binding.DoNothing;

      return results;
    }
  }
}
