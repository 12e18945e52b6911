/*
 * Hooks the WPF dispatcher's unhandled-exception event so that an exception escaping UI-thread
 * code breaks into the debugger.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace Brivabex;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
	public App()
	{
		this.DispatcherUnhandledException += App_DispatcherUnhandledException;
	}

	private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
	{
		// Handled is never set here, so after the break WPF still treats the exception as
		// unhandled.
		Debugger.Break();
	}
}
