/*
 * Gives a user control two bindable dependency properties, a message text and a flag for showing
 * it. Both are exposed through wrappers that only call GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brivabex.Modules.Display.Views
{
  /// <summary>
  /// Interaction logic for SafetyMessageView.xaml
  /// </summary>
  public partial class SafetyMessageView : UserControl
  {
    #region Public Constructors

    public SafetyMessageView()
    {
      InitializeComponent();
    }

    #endregion Public Constructors

    #region Public Properties

    public string Message
    {
      get { return (string)GetValue(MessageProperty); }
      set { SetValue(MessageProperty, value); }
    }

    public bool ShowMessage
    {
      get { return (bool)GetValue(ShowMessageProperty); }
      set { SetValue(ShowMessageProperty, value); }
    }

    #endregion Public Properties

    #region Public Fields

    /// <summary>
    /// The defaults are an empty string and false, so a control with neither property bound starts
    /// with no text and the flag off.
    /// </summary>
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(SafetyMessageView), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ShowMessageProperty = DependencyProperty.Register(nameof(ShowMessage), typeof(bool), typeof(SafetyMessageView), new PropertyMetadata(false));

    #endregion Public Fields
  }
}
