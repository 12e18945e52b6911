using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// The purpose of this helper class is to hide the implementation details of creating the splash screen from the main application.
    /// </summary>
    public static class SplashScreenHelper
    {
        // This wait handle is signaled once the splash screen has been closed.
        public static EventWaitHandle IsSplashScreenClosed { get; } = new EventWaitHandle(false, EventResetMode.AutoReset);

        // This wait handle will pause the main thread until the splash screen is completeled shown.  This is required otherwise the main thread will bolow by the splash screen before it is opened.
        public static EventWaitHandle IsSplashScreenShown { get; } = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Must be assigned before any Show, Close or status call; Show and Close do nothing while
        /// it is null.
        /// </summary>
        public static SplashScreenView SplashScreen { get; set; }

        /// <summary>
        /// This method will close the splash screen.
        /// </summary>
        public static void Close()
        {
            // Where the WPF runtime is not installed (the test machines) there is no splash screen.
            DesignModeHelper.RunWpf(CloseSplashScreen);
        }

        private static void CloseSplashScreen()
        {
            try
            {
                if (SplashScreen == null)
                {
                    return;
                }
                // Close may be called from a thread other than the one that owns the splash
                // window, so the close is marshalled onto the window's dispatcher.
                if (!SplashScreen.Dispatcher.CheckAccess())
                {
                    // The dispatcher call runs on a separate STA thread, so the caller returns
                    // without waiting for the window to close; wait on IsSplashScreenClosed to
                    // know when it has.
                    Thread splashScreenThread = new Thread(new ThreadStart(() => SplashScreen.Dispatcher.Invoke(new Action(() =>
                    {
                        SplashScreen.Close();
                        // Signaled only after Close returns, so a waiter never resumes while the
                        // window is still open.
                        IsSplashScreenClosed.Set();
                    }))));
                    splashScreenThread.SetApartmentState(ApartmentState.STA);
                    splashScreenThread.Start();
                }
                else
                {
                    SplashScreen.Close();
                    IsSplashScreenClosed.Set();
                }
            }
            catch (Exception ex)
            {
                // Failures during close are written to debug output only and never reach the
                // caller.
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// This will show the splash screen using the name of the application.
        /// </summary>
        /// <param name="applicationName">The current name of the application.</param>
        public static void Show(string applicationName, bool isTopMostWindow = false)
        {
            // Runs on the calling thread with no dispatcher check, so it must be called from the
            // thread that owns the splash window.
            if (SplashScreen != null)
            {
                SplashScreen.Title = applicationName;
                SplashScreen.IsTopMostWindow = isTopMostWindow;
                SplashScreen.ApplicationName = applicationName;
                SplashScreen.Show();
                // Releases the thread waiting on IsSplashScreenShown; the handle is auto-reset, so
                // each Show releases one waiter.
                IsSplashScreenShown?.Set();
            }
        }

        /// <summary>
        /// This method will set whether or not the splash screen is the top most window.
        /// </summary>
        /// <param name="isTopMostWindow">Indicates if the splash screen should be shown on top of all the other windows or not.</param>
        public static void SetIsTopmostWindow(bool isTopMostWindow)
        {
            // Unlike the other setters this one has no null check, so SplashScreen must already be
            // assigned.
            if (!SplashScreen.Dispatcher.CheckAccess())
            {
                Thread newWindowThread = new Thread(new ThreadStart(() =>
                {
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => SplashScreen.IsTopMostWindow = isTopMostWindow));
                    // An empty call at ApplicationIdle priority keeps the worker thread blocked
                    // until the dispatcher has processed the pending layout and render work.
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => { }));
                }));
                newWindowThread.SetApartmentState(ApartmentState.STA);
                newWindowThread.Start();
            }
            else
            {
                SplashScreen.IsTopMostWindow = isTopMostWindow;
            }
        }

        /// <summary>
        /// This method will show the windows controls for the splash screen.  By default the splash screen has no windows controls.
        /// </summary>
        public static void ShowWindowControls()
        {
            DesignModeHelper.RunWpf(ShowSplashScreenWindowControls);
        }

        private static void ShowSplashScreenWindowControls()
        {
            if (SplashScreen == null)
            {
                return;
            }
            if (!SplashScreen.Dispatcher.CheckAccess())
            {
                Thread newWindowThread = new Thread(new ThreadStart(() =>
                {
                    // ToolWindow adds a border and close button; the XAML default is WindowStyle
                    // None.
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => SplashScreen.WindowStyle = WindowStyle.ToolWindow));
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => { }));
                }));
                newWindowThread.SetApartmentState(ApartmentState.STA);
                newWindowThread.Start();
            }
            else
            {
                SplashScreen.WindowStyle = WindowStyle.ToolWindow;
            }
        }

        /**
         * This will show the splash screen with a custom height and width.
         * @param applicationName The name of the application.
         * @param splashScreenHeight The height of the splashscreen.
         * @param splashScreenWidth The width of the splashscreen.
         * @param isTopMostWindow Whether the splashscreen will be pinned to the top window.
         */
        public static void Show(string applicationName, double splashScreenHeight, double splashScreenWidth, bool isTopMostWindow = true)
        {
            // Height and width are set before Show so the window opens at the requested size
            // instead of the 800 by 640 default.
            if (SplashScreen != null)
            {
                SplashScreen.SplashScreenHeight = splashScreenHeight;
                SplashScreen.SplashScreenWidth = splashScreenWidth;
                SplashScreen.Title = applicationName;
                SplashScreen.IsTopMostWindow = isTopMostWindow;
                SplashScreen.ApplicationName = applicationName;
                SplashScreen.Show();
                IsSplashScreenShown?.Set();
            }
        }

        /// <summary>
        /// This method will set the updated startup status for the splashscreen.
        /// </summary>
        /// <param name="startUpStatus">The startup status to display on the splash screen.</param>
        public static void ShowStartUpStatus(string startUpStatus)
        {
            DesignModeHelper.RunWpf(() => SetStartUpStatus(startUpStatus));
        }

        private static void SetStartUpStatus(string startUpStatus)
        {
            if (SplashScreen == null)
            {
                return;
            }
            if (!SplashScreen.Dispatcher.CheckAccess())
            {
                Thread updateStartUpStatusThread = new Thread(new ThreadStart(() =>
                {
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => SplashScreen.StartUpStatus = startUpStatus));
                    // Activating after each status update brings the splash window forward while
                    // startup work runs.
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => SplashScreen.Activate()));
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => { }));
                }));
                updateStartUpStatusThread.SetApartmentState(ApartmentState.STA);
                updateStartUpStatusThread.Start();
            }
            else
            {
                // On the owning thread the window is not activated, unlike the cross-thread path.
                SplashScreen.StartUpStatus = startUpStatus;
            }
        }
    }
}
