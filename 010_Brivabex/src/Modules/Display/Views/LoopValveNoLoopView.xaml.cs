/*
 * Gives a user control four dependency properties so its XAML can bind loop valve state: whether
 * the valve is installed, the selected position, a display name for that position, and a voltage.
 * Each CLR property is only a wrapper over GetValue and SetValue. Bindings and styles set the
 * dependency property directly and skip the wrappers, so logic added to a wrapper would not run
 * for them.
 */
using System.Windows;
using System.Windows.Controls;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Display.Views
{
  /// <summary>
  /// Interaction logic for LoopValveNoLoopView.xaml
  /// </summary>
  public partial class LoopValveNoLoopView : UserControl
  {
    #region Public Constructors

    public LoopValveNoLoopView()
    {
      InitializeComponent();
    }

    #endregion Public Constructors

    #region Public Properties

    public bool IsLoopValveInstalled
    {
      get { return (bool)GetValue(IsLoopValveInstalledProperty); }
      set { SetValue(IsLoopValveInstalledProperty, value); }
    }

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

    public double LoopVoltage
    {
      get { return (double)GetValue(LoopVoltageProperty); }
      set { SetValue(LoopVoltageProperty, value); }
    }

    #endregion Public Properties

    #region Public Fields

    /// <summary>
    /// The defaults are installed true, position Unknown, name "Unknown" and voltage 0.0. The
    /// voltage default must be a double literal, because WPF rejects a default whose type differs
    /// from the registered type, and an int 0 would fail at registration.
    /// </summary>
    public static readonly DependencyProperty IsLoopValveInstalledProperty = DependencyProperty.Register(nameof(IsLoopValveInstalled), typeof(bool), typeof(LoopValveNoLoopView), new PropertyMetadata(true));

    public static readonly DependencyProperty LoopSelectPositionProperty = DependencyProperty.Register(nameof(LoopSelectPosition), typeof(LoopValvePositions), typeof(LoopValveNoLoopView), new PropertyMetadata(LoopValvePositions.Unknown));

    public static readonly DependencyProperty LoopValvePositionNameProperty = DependencyProperty.Register(nameof(LoopValvePositionName), typeof(string), typeof(LoopValveNoLoopView), new PropertyMetadata("Unknown"));

    public static readonly DependencyProperty LoopVoltageProperty = DependencyProperty.Register(nameof(LoopVoltage), typeof(double), typeof(LoopValveNoLoopView), new PropertyMetadata(0.0));

    #endregion Public Fields
  }
}
