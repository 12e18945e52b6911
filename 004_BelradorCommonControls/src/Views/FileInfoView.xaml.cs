/*
 * A user control that exposes three bool switches as dependency properties, so markup or code can
 * set or bind them. The code-behind does nothing beyond registering them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Controls.Views
{
  /// <summary>
  /// Interaction logic for FileInfoView.xaml
  /// </summary>
  public partial class FileInfoView : UserControl
  {
    public FileInfoView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Defaults to true, the only one of the three that starts on.
    /// </summary>
    public static readonly DependencyProperty UseShortFileNameProperty =
      DependencyProperty.Register(nameof(UseShortFileName), typeof(bool), typeof(FileInfoView), new PropertyMetadata(true));

    public bool UseShortFileName
    {
      get { return (bool)GetValue(UseShortFileNameProperty); }
      set { SetValue(UseShortFileNameProperty, value); }
    }

    /// <summary>
    /// Starts false, so a view that never sets it leaves this option off.
    /// </summary>
    public static readonly DependencyProperty ShowFileNameProperty =
      DependencyProperty.Register(nameof(ShowFileName), typeof(bool), typeof(FileInfoView), new PropertyMetadata(false));

    public bool ShowFileName
    {
      get { return (bool)GetValue(ShowFileNameProperty); }
      set { SetValue(ShowFileNameProperty, value); }
    }

    /// <summary>
    /// Also starts false. Like the other two, it is registered without a change callback, so
    /// setting it runs no code in this class.
    /// </summary>
    public static readonly DependencyProperty ShowRestartRequiredProperty =
      DependencyProperty.Register(nameof(ShowRestartRequired), typeof(bool), typeof(FileInfoView), new PropertyMetadata(false));

    public bool ShowRestartRequired
    {
      get { return (bool)GetValue(ShowRestartRequiredProperty); }
      set { SetValue(ShowRestartRequiredProperty, value); }
    }
  }
}
