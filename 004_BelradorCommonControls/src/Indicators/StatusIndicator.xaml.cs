/*
 * A user control that holds one StatusIcons value in the StatusIcon dependency property. The value
 * defaults to StatusIcons.None, so a new indicator stays in that state until a binding or the
 * setter changes it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Indicators
{
  /// <summary>
  /// Interaction logic for StatusIndicator.xaml
  /// </summary>
  public partial class StatusIndicator : UserControl
  {
    public StatusIndicator()
    {
      InitializeComponent();
    }

    public static readonly DependencyProperty StatusIconProperty = DependencyProperty.Register("StatusIcon", typeof(StatusIcons), typeof(StatusIndicator), new PropertyMetadata(StatusIcons.None));
    public StatusIcons StatusIcon
    {
      get { return (StatusIcons)GetValue(StatusIconProperty); }
      set { SetValue(StatusIconProperty, value); }
    }
  }
}
