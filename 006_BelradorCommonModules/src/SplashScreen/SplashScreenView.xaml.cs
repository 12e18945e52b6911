/*
 * A WPF window that holds the splash screen's settings (topmost flag, application name, size and
 * status text) as dependency properties, so they can be bound and can be set by SplashScreenHelper
 * from its dispatcher calls. Unhandled exceptions on the window's dispatcher are written to debug
 * output and then stop in the debugger.
 */
using System.Windows;
using System.Windows.Threading;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// View for the display of the splash screen.
    /// </summary>
    public partial class SplashScreenView : Window
    {
        /// <summary>
        /// With a default of true, the window stays topmost unless a caller sets it to false; both
        /// Show overloads in SplashScreenHelper always set it explicitly.
        /// </summary>
        public static readonly DependencyProperty IsTopMostWindowProperty =
                            DependencyProperty.Register("IsTopMostWindow", typeof(bool), typeof(SplashScreenView), new PropertyMetadata(true));
        public static readonly DependencyProperty ApplicationNameProperty =
                            DependencyProperty.Register("ApplicationName", typeof(string), typeof(SplashScreenView), new PropertyMetadata("Belrador Application"));
        /// <summary>
        /// The 640 by 800 defaults apply unless the sized Show overload supplies other values.
        /// </summary>
        public static readonly DependencyProperty SplashScreenHeightProperty =
                            DependencyProperty.Register("SplashScreenHeight", typeof(double), typeof(SplashScreenView), new PropertyMetadata((double)640));
        public static readonly DependencyProperty SplashScreenWidthProperty =
                            DependencyProperty.Register("SplashScreenWidth", typeof(double), typeof(SplashScreenView), new PropertyMetadata((double)800));
        public static readonly DependencyProperty StartUpStatusProperty =
                            DependencyProperty.Register("StartUpStatus", typeof(string), typeof(SplashScreenView), new PropertyMetadata(""));

        public SplashScreenView()
        {
            InitializeComponent();
            // The handler is attached to the dispatcher rather than the window, so it sees
            // exceptions from any code running on this window's UI thread.
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(e.Exception.Message);
            System.Diagnostics.Debug.WriteLine(e.Exception.StackTrace);
            // e.Handled is left false, so after logging and breaking, the exception still goes on
            // as unhandled.
            System.Diagnostics.Debugger.Break();
        }

        public bool IsTopMostWindow
        {
            // WPF bindings call GetValue and SetValue directly and skip these wrappers, so extra
            // logic placed in them would not run on bound changes.
            get { return (bool)GetValue(IsTopMostWindowProperty); }
            set { SetValue(IsTopMostWindowProperty, value); }
        }
        public string ApplicationName
        {
            get { return (string)GetValue(ApplicationNameProperty); }
            set { SetValue(ApplicationNameProperty, value); }
        }
        public double SplashScreenHeight
        {
            get { return (double)GetValue(SplashScreenHeightProperty); }
            set { SetValue(SplashScreenHeightProperty, value); }
        }
        public double SplashScreenWidth
        {
            get { return (double)GetValue(SplashScreenWidthProperty); }
            set { SetValue(SplashScreenWidthProperty, value); }
        }
        public string StartUpStatus
        {
            get { return (string)GetValue(StartUpStatusProperty); }
            set { SetValue(StartUpStatusProperty, value); }
        }
    }
}
