using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using Belrador.Common.Modules.SplashScreen;
using Telerik.Windows.Controls;

namespace Brivabex;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
	private bool? onDialogCloseResult;
	private bool? onDialogSaveResult;
	private bool closeConfirmed;

	public MainWindow()
	{
		InitializeComponent();

		//Set the window title.
		var assVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
		Title = $"Belrador 7200 - {assVersion}";

		// These handlers hand over from the splash screen at start-up and confirm before exit.
		Loaded += MainWindow_Loaded;
		Closing += MainWindow_Closing;
	}

	private void MainWindow_Loaded(object sender, RoutedEventArgs e)
	{
		// Unsubscribed first, so the splash wait runs only on the first Loaded.
		Loaded -= MainWindow_Loaded;

		//Wait for the splash screen to be closed.
		SplashScreenHelper.IsSplashScreenClosed?.WaitOne(10000);
		// The handle is disposed whether or not the wait timed out, so it serves one start-up
		// only.
		SplashScreenHelper.IsSplashScreenClosed?.Dispose();

		Debug.WriteLine("1) DONE!", $"{DateTime.Now}");

		//Bring the window to the front, as we lost the Z focus.
		Dispatcher.BeginInvoke(new Action(() => Activate()), DispatcherPriority.ContextIdle, null);
	}

	private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if (closeConfirmed) return;

		// The dialog does not block, so this close is held and repeated once the user has answered.
		e.Cancel = true;

		var confirmText = "Are you sure you want to exit?";
		RadWindow.Confirm(new DialogParameters
		{
			Header = "Belrador 7200",
			Content = confirmText,
			OkButtonContent = "Yes",
			CancelButtonContent = "No",
			Closed = OnConfirmClosed,
		});
	}

	private void OnConfirmClosed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
	{
		// DialogResult is null when the dialog is closed without a button.
		// Anything but an explicit Yes, including a dismissed dialog, cancels the close.
		if (e.DialogResult == true)
		{
			onDialogCloseResult = e.DialogResult;

			var confirmText2 = "Would you like to save the sequence table?";
			RadWindow.Confirm(new DialogParameters
			{
				Header = "Belrador 7200",
				Content = confirmText2,
				OkButtonContent = "Yes",
				CancelButtonContent = "No",
				Closed = OnConfirmSave,
			});
		}
		else
		{
			onDialogCloseResult = e.DialogResult;
		}
	}

	private void OnConfirmSave(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
	{
		if (e.DialogResult == true)
		{
			onDialogSaveResult = e.DialogResult;
		}
		else
		{
			onDialogSaveResult = e.DialogResult;
		}

		if (onDialogSaveResult == true) MyViewModel.BackupSequenceTable();

		// The instrument is shut down whether or not the sequence table was saved.
		MyViewModel.OnClosing();

		closeConfirmed = true;
		Dispatcher.BeginInvoke(new Action(() => Close()));
	}
}
