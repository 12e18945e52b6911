// Stand-in for Telerik UI for WPF's RadWindow dialogs (not served by the registry): a blocking
// confirm dialog that reports the answer through the Closed handler before it returns.
using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class DialogParameters
    {
        public object Header { get; set; }
        public object Content { get; set; }
        public object OkButtonContent { get; set; }
        public object CancelButtonContent { get; set; }
        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    public class WindowClosedEventArgs : EventArgs
    {
        public WindowClosedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        /// <summary>True for the OK button, false for Cancel, null when closed without a button.</summary>
        public bool? DialogResult { get; }
    }

    public static class RadWindow
    {
        /// <summary>
        /// Asks the question and waits for the answer: the OK button is the Yes of the message box,
        /// the cancel button its No.
        /// </summary>
        public static void Confirm(DialogParameters parameters)
        {
            var result = MessageBox.Show($"{parameters.Content}", $"{parameters.Header}", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            bool? dialogResult = result == MessageBoxResult.Yes ? true : result == MessageBoxResult.No ? false : (bool?)null;
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs(dialogResult));
        }
    }
}
