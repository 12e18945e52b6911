/*
 * Declares the same four loop valve dependency properties as LoopValveNoLoopView. Here they are
 * registered under string literal names, and the selected position defaults to Off instead of
 * Unknown. The CLR wrappers only forward to GetValue and SetValue, so bindings bypass any logic
 * placed in them.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Display.Views
{
  /// <summary>
  /// Interaction logic for LoopValveView.xaml
  /// </summary>
  public partial class LoopValveView : UserControl
  {
    #region Public Constructors

    public LoopValveView()
    {
      InitializeComponent();
    }

    #endregion Public Constructors

    #region Public Properties

    public LoopValvePositions LoopSelectPosition
    {
      get { return (LoopValvePositions)GetValue(LoopSelectPositionProperty); }
      set { SetValue(LoopSelectPositionProperty, value); }
    }

    public string LoopValvePositionName
    {
      get { return (string)GetValue(LoopValvePositionNameProperty); }
      set { SetValue(LoopValvePositionNameProperty, value); }
    }

    public bool IsLoopValveInstalled
    {
      get { return (bool)GetValue(IsLoopValveInstalledProperty); }
      set { SetValue(IsLoopValveInstalledProperty, value); }
    }

    public double LoopVoltage
    {
      get { return (double)GetValue(LoopVoltageProperty); }
      set { SetValue(LoopVoltageProperty, value); }
    }

    #endregion Public Properties

    #region Public Fields

    /// <summary>
    /// Each registered name string must match its wrapper property name exactly for XAML bindings
    /// to resolve. Renaming a wrapper without changing the string breaks that link.
    /// </summary>
    public static readonly DependencyProperty LoopSelectPositionProperty = DependencyProperty.Register("LoopSelectPosition", typeof(LoopValvePositions), typeof(LoopValveView), new PropertyMetadata(LoopValvePositions.Off));

    public static readonly DependencyProperty LoopValvePositionNameProperty = DependencyProperty.Register("LoopValvePositionName", typeof(string), typeof(LoopValveView), new PropertyMetadata("Unknown"));

    public static readonly DependencyProperty IsLoopValveInstalledProperty = DependencyProperty.Register("IsLoopValveInstalled", typeof(bool), typeof(LoopValveView), new PropertyMetadata(true));

    /// <summary>
    /// Writing 0.0 rather than 0 keeps the default a double, matching the registered type; WPF
    /// would reject an int default.
    /// </summary>
    public static readonly DependencyProperty LoopVoltageProperty = DependencyProperty.Register("LoopVoltage", typeof(double), typeof(LoopValveView), new PropertyMetadata(0.0));

    #endregion Public Fields
  }
}
