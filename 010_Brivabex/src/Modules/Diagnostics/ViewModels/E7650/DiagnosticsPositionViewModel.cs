/*
 * Backs a position diagnostics view. It builds a Positions collection from the configured trays
 * and exposes it through a WPF collection view for selection. It also offers commands to go to a
 * position, home the robot, nudge X or Y, and clear stalls. Tray, fixed-position and oven settings
 * come from a ConfigurationSub, and its property changes are pushed into the collection while the
 * view model is subscribed. Commands are enabled from IsCommunicating and refreshed on each
 * communication event. Dispose detaches both the configuration handler and the aggregator
 * subscription.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Models.Instruments.E7650;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Belrador.MVVM.Utils.DesignMode;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
	public class DiagnosticsPositionViewModel : BelradorViewModelBase , IDisposable
	{
		#region Fields
	    /// <summary>
	    /// Source of the tray, fixed-position and oven settings; its PropertyChanged drives
	    /// ConfigSub_PropertyChanged.
	    /// </summary>
	    private readonly ConfigurationSub _ConfigSub;
        private readonly ErrorPublisher _ErrorPublisher;
		private readonly InstrumentE7650 _Instrument;

	    private bool _IsFixedEnabled;
		private Positions _PositionsCollection;
        private Position _SelectedItem;

        private bool _Disposed;
        #endregion

        public DiagnosticsPositionViewModel()
        {
			if (IsDesignTime)
			{}
        }

        internal DiagnosticsPositionViewModel(IEventAggregator eventAggregator, InstrumentE7650 instrument) : base(eventAggregator)
        {
			_ErrorPublisher = new ErrorPublisher(eventAggregator, nameof(DiagnosticsPositionViewModel), "Default");
	        // Must exist before SubscribeToEvents, which hooks its PropertyChanged, and before the
	        // tray contents below are read from it.
	        _ConfigSub = new ConfigurationSub(eventAggregator);

            SubscribeToEvents();

	        PositionsCollection = new Positions();
            PositionsCollection.Clear();
	        // The trays are loaded once here; later tray changes arrive only through
	        // ConfigSub_PropertyChanged. The fixed C/D and oven flags are not applied at
	        // construction.
	        PositionsCollection.SetTrayA(_ConfigSub.TrayA);
	        PositionsCollection.SetTrayB(_ConfigSub.TrayB);

            // The view comes from CollectionViewSource.GetDefaultView on PositionsCollection, so
            // it wraps that same Positions instance.
            DesignModeHelper.RunWpf(() => PositionsCollectionView = CollectionViewSource.GetDefaultView(PositionsCollection));

            // The instrument is assigned after the subscriptions; CanExecute's null check returns
            // false while it is still unset.
            _Instrument = instrument;

			PositionCommand = new BelradorCommand(PositionExecute, CanExecute);
			HomeCommand = new BelradorCommand(HomeExecute, CanExecute);
			MoveXRelativeCommand = new BelradorCommand(MoveXRelativeExecute, CanExecute);
			MoveYRelativeCommand = new BelradorCommand(MoveYRelativeExecute, CanExecute);
            ClearStallsCommand = new BelradorCommand(ClearStallsExecute, CanExecute);
        }

	    #region Themed Field DependentProperty 
		#region View
        public ICollectionView PositionsCollectionView { get; private set; }
        #endregion

	    public BelradorCommand ClearStallsCommand { get; private set; }

		public BelradorCommand HomeCommand { get; private set; }

		public BelradorCommand MoveXRelativeCommand { get; private set; }

		public BelradorCommand MoveYRelativeCommand { get; private set; }

		public BelradorCommand PositionCommand { get; private set; }

	    public bool IsFixedEnabled
	    {
	        get => _IsFixedEnabled;
	        set => SetProperty(ref _IsFixedEnabled, value);
	    }

	    public Positions PositionsCollection 
		{
			get => _PositionsCollection;
		    set => SetProperty(ref _PositionsCollection, value);
		}

        public Position SelectedItem
        {
            get => _SelectedItem;
            set => SetProperty(ref _SelectedItem, value);
        }
        #endregion

        private bool CanExecute(object arg)
		{
			return _Instrument?.IsCommunicating ?? false;
		}

        /// <summary>
        /// Clear the pending stall bits
        /// </summary>
        /// <param name="obj"></param>
	    private void ClearStallsExecute(object obj)
	    {
	        try
	        {
	            _Instrument.RobotCommands.ClearStalls();
	        }
	        catch (Exception e)
	        {
	            _ErrorPublisher.SetValue( e.Message);
	        }
	    }

		/// <summary>
		/// Refreshes the enabled state of all commands when the communication state changes.
		/// </summary>
		private void CommunicationEventCallBack(MultiUnicardCommunicationEventArgs obj)
		{
			PositionCommand.RaiseCanExecuteChanged();
			HomeCommand.RaiseCanExecuteChanged();
			MoveXRelativeCommand.RaiseCanExecuteChanged();
			MoveYRelativeCommand.RaiseCanExecuteChanged();
			ClearStallsCommand.RaiseCanExecuteChanged();
		}

	    /// <summary>
	    /// Matching is by name prefix. Any property whose name starts with "Tray" reloads both
	    /// trays. Any that starts with "IsFixed", or is exactly OvenType, re-applies all three
	    /// flags. For example, a change to IsFixedCEnabled also resends the D flag and the oven
	    /// state. Oven positions are enabled for every OvenType except Disabled.
	    /// </summary>
	    private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
	        if (e.PropertyName.StartsWith("Tray"))
	        {
	            PositionsCollection.SetTrayA(_ConfigSub.TrayA);
	            PositionsCollection.SetTrayB(_ConfigSub.TrayB);
            }

            if (e.PropertyName.StartsWith("IsFixed") ||
                e.PropertyName == nameof(_ConfigSub.OvenType))
            {
                if (_ConfigSub.IsFixedCEnabled)
	                PositionsCollection.SetIsFixedCEnabled(true);
                else
	                PositionsCollection.SetIsFixedCEnabled(false);

                if (_ConfigSub.IsFixedDEnabled)
                    PositionsCollection.SetIsFixedDEnabled(true);
                else
                    PositionsCollection.SetIsFixedDEnabled(false);

                if (_ConfigSub.OvenType != Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Disabled)
                    PositionsCollection.SetOvenPositions(true);
                else
                    PositionsCollection.SetOvenPositions(false);
            }
	    }

        private void HomeExecute(object obj)
		{
			try
			{
				_Instrument.RobotCommands.Home();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		private void MoveXRelativeExecute(object obj)
		{
			try
			{
				// Example: "7.5" parses, and Convert.ToInt32 rounds half to even, giving 8; "6.5"
				// gives 6. Non-numeric text sends nothing. A value outside the int range throws
				// OverflowException inside the try, and its message is published.
				if (double.TryParse(obj.ToString(), out var nudgeValue))
				{
					_Instrument.RobotCommands.MoveXRelative(Convert.ToInt32(nudgeValue));
				}
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		private void MoveYRelativeExecute(object obj)
		{
			try
			{
				// Same parsing and rounding as MoveXRelativeExecute, sent to the Y axis.
				if (double.TryParse(obj.ToString(), out var nudgeValue))
				{
					_Instrument.RobotCommands.MoveYRelative(Convert.ToInt32(nudgeValue));
				}
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		private void PositionExecute(object obj)
		{
			// A null parameter returns before the try block. Any other value is sent as its
			// ToString text.
			if (obj == null) return;
			try
			{
				_Instrument.RobotCommands.GotoPosition(obj.ToString());
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		private void SubscribeToEvents()
		{
            // The configuration handler is attached before the aggregator subscription;
            // UnsubscribeFromEvents removes both in the same order.
            if (_ConfigSub != null)
	            _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;

			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Subscribe(CommunicationEventCallBack);
		}

		private void UnsubscribeFromEvents()
		{
            if (_ConfigSub != null)
	            _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;

			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Unsubscribe(CommunicationEventCallBack);
		}

		#region IDisposable Implementation

		~DiagnosticsPositionViewModel()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// This override has no publisher to dispose; when disposing is true it only unsubscribes,
		/// and from the finalizer it only sets the flag.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if (_Disposed) return;

			if (disposing)
			{
				UnsubscribeFromEvents();
			}
			_Disposed = true;
		}
		#endregion
	}
}
