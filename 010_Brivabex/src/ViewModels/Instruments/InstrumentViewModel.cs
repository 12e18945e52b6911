using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Belrador.Common.Modules.SplashScreen;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Logging;
using Belrador.MVVM.Utils.DesignMode;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Images;
using Brivabex.Infrastructure.Models.Steps;
using Brivabex.Modules.ApplicationStatus.ViewModels;
using Brivabex.Modules.Display.ViewModels;
using Brivabex.Modules.Navigation;
using Brivabex.Modules.Sequence.ViewModels;
using Prism.Events;

namespace Brivabex.ViewModels.Instruments;

/// <summary>
/// MainWindow's XAML creates this as its DataContext, so all start-up work runs on the UI thread
/// before the main window shows.
/// </summary>
public class InstrumentViewModel : BelradorViewModelBase
{
	private SequenceViewModel _SequenceViewModel;

	private bool _IsStartUpError = false;

	private Brivabex.Models.Instruments.Instrument _Instrument;

	/// <summary>
	/// Each instance owns its own event aggregator, and every module built in Initialize shares it.
	/// </summary>
	public InstrumentViewModel() : base(new EventAggregator())
	{
		// In the designer no splash, files or instrument are created.
		if (IsDesignTime) return;

		StartSplashScreen();

		// Waits at most 10 s for the splash, so the status messages below reach a visible window.
		SplashScreenHelper.IsSplashScreenShown?.WaitOne(10000);

		// After this call, a start-up error leaves the splash open with its window controls so the
		// error message stays readable.
		Initialize();

		//Show the main window
		if (_IsStartUpError)
			SplashScreenHelper.ShowWindowControls();
		else
			SplashScreenHelper.Close();
	}

	private void StartSplashScreen()
	{
		//Set the window title.
		var assVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
		var splashScreenTitle = $"Belrador 7200 - {assVersion}";

		//Run the splash screen on it's own thread
		var thread = new Thread(new ThreadStart(() =>
			{
				// Where the WPF runtime is not installed (the test machines) there is no splash
				// screen to wait for.
				if (!DesignModeHelper.RunWpf(() =>
				{
					// The splash gets its own dispatcher so it stays responsive while Initialize
					// blocks the UI thread.
					SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

					SplashScreenHelper.SplashScreen = new SplashScreenView();

					// Closing the splash shuts down this dispatcher, which ends Dispatcher.Run and the
					// thread.
					SplashScreenHelper.SplashScreen.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);

					SplashScreenHelper.Show(splashScreenTitle, false);

					Dispatcher.Run();
				}))
					SplashScreenHelper.IsSplashScreenShown.Set();
			})
		);
		// WPF windows need an STA thread, and the thread is foreground, so it keeps the process
		// alive until the splash closes.
		thread.TrySetApartmentState(ApartmentState.STA);
		thread.Start();
	}

	internal void OnClosing()
	{
		// Null when start-up failed before the instrument was created.
		_Instrument?.ShutDown();
	}

	public ApplicationStatusViewModel ApplicationStatusViewModel { get; private set; }
	public LeftNavBarViewModel LeftNavBarViewModel { get; private set; }
	public MasterLogoViewModel MasterLogoViewModel { get; private set; }
	public TabControlViewModel TabControlViewModel { get; private set; }
	public TopNavBarViewModel TopNavBarViewModel { get; private set; }
	public WhiteBackgroundViewModel WhiteBackgroundViewModel { get; private set; }

	public void Initialize()
	{
		try
		{
			SplashScreenHelper.ShowStartUpStatus("Creating Directories...");

			//Create the directories in My Documents\Belrador 7200\.
			Paths.Current.CreateDirectories();

			SplashScreenHelper.ShowStartUpStatus("Creating Files...");

			//Install the unicards.
			Files.Current.InstallUnicards();

			//Install the sequences and settings file.
			Files.Current.InstallFiles();

			//Load master logo early so the mode (operator, developemnt and test) can be visible
			MasterLogoViewModel = new MasterLogoViewModel(EventAggregator);

			SplashScreenHelper.ShowStartUpStatus("Checking Database Files...");

			//Create the new database.
			Belrador.Common.Data.E7200.Support.Database.FileSupport.CreateNewDatabase($"{Infrastructure.Directories.Paths.Current.Database}BrivabexSQL2015.db");

			//Enable or disable simulation based on the value of the test mode user setting.
			var isSimulate = Brivabex.Properties.Settings.Default.IsTestMode;

			ApplicationStatusViewModel = new ApplicationStatusViewModel(EventAggregator, isSimulate);

			var configurationViewModel = new Modules.Configuration.ViewModels.ConfigurationViewModel(EventAggregator);

			configurationViewModel.LoadDefaultFile();

			// Fixed positions get a shallow clone of the configuration taken after its default
			// file is loaded.
			var fixedPositionsViewModel = new Belrador.Instruments.AutoSamplers.E7650.ViewModels.FixedPositionsViewModel(EventAggregator, new Modules.Configuration.ViewModels.ConfigurationSub(EventAggregator, configurationViewModel.ShallowCloneOfUnderLyingModel()));

			fixedPositionsViewModel.LoadDefaultFile();

			//Create the instrument
			_Instrument = new Models.Instruments.Instrument(EventAggregator, configurationViewModel, fixedPositionsViewModel, isSimulate);

			SplashScreenHelper.ShowStartUpStatus("Building Navigation...");

			//Build the rest of the application.
			NavigationBuilder navigationBuilder = new(EventAggregator, _Instrument, new Models.Core.Core(EventAggregator, _Instrument, configurationViewModel, isSimulate), fixedPositionsViewModel);

			navigationBuilder.Build();

			//Load all the view models.
			LeftNavBarViewModel = navigationBuilder.LeftNavBarViewModel;
			TopNavBarViewModel = navigationBuilder.TopNavBarViewModel;
			TabControlViewModel = navigationBuilder.TabControlViewModel;
			_SequenceViewModel = navigationBuilder.SequenceViewModel;
			WhiteBackgroundViewModel = new WhiteBackgroundViewModel(EventAggregator);

			LoadStepStatusPreview(configurationViewModel.ShallowCloneOfUnderLyingModel());

			// Runs one second later on a thread-pool thread, not the UI thread.
			Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(_ => SetIdleStepLineActive());

			SplashScreenHelper.ShowStartUpStatus("Loading Main Window...");
		}
		catch (Exception ex)
		{
			// Steps after the failing one are skipped, so the instrument and later view models
			// stay null.
			_IsStartUpError = true;

			SplashScreenHelper.ShowStartUpStatus($"Start up Error: {ex.Message}");

			DebugLog.WriteToLog(Paths.Current.Logs, ex, "");

			Debug.WriteLine(ex.Message);
			Debug.WriteLine(ex.StackTrace);
		}
	}

	private void SetIdleStepLineActive()
	{
		EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("0"));
	}

	internal void BackupSequenceTable()
	{
		// Null when start-up failed before navigation was built.
		_SequenceViewModel?.SaveToSelectedFilePath();
	}

	private void LoadStepStatusPreview(Modules.Configuration.Models.IConfigurationModel configuration)
	{
		var items = E7200StepItemsFactory.Create(configuration.E7200Value);

		EventAggregator.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(items, 0));
	}
}
