using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.MVVM.Commands;
using System.ComponentModel;
using Prism.Events;
using Brivabex.Models.Instruments;
using Brivabex.Models.Instruments.E7410;

namespace Brivabex.Modules.Diagnostics.ViewModels
{
	/// <summary>
	/// View model for the robotic sampler diagnostics screen. It forwards gripper and X-axis
	/// commands to the 7410 and echoes its state properties to the view.
	/// </summary>
	public class E7410ViewModel : LeftNavViewToggleViewModelBase
	{
		#region Fields

		private readonly Instrument _Instrument;
		private bool _Disposed;
		#endregion

		//****************************************************************************

		#region Constructor(s)

		public E7410ViewModel() : base()
		{
			// Designer constructor only. Commands stay null and _Instrument stays unset.
			if (IsDesignTime)
			{
				return;
			}
		}

		internal E7410ViewModel(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator)
		{
			if (IsDesignTime)
				return;

			_Instrument = instrument;
			Initialize();
		}
		#endregion

		//****************************************************************************

		#region Properties

		private Instrument7410 Instrument7410 => _Instrument.Instrument7410;

		public bool IsCommunicating => _Instrument.Communication.Is7410Communicating;

		/// <summary>
		/// These read live from the 7410 and refresh only when it raises PropertyChanged.
		/// </summary>
		public bool IsGripperRaised => Instrument7410.IsGripperRaised;

		public bool IsMoving => Instrument7410.IsMoving;

		public bool IsStalled => Instrument7410.IsStalled;

		public int XPosition => Instrument7410.XPosition;

		#endregion

		//****************************************************************************

		#region Commands

		/// <summary>
		/// Defines the ClearStallsCommand
		/// </summary>
		public BelradorCommand ClearStallsCommand { get; private set; }

		/// <summary>
		/// Defines the DownCommand
		/// </summary>
		public BelradorCommand DownCommand { get; private set; }

		/// <summary>
		/// Defines the HomeCommand
		/// </summary>
		public BelradorCommand HomeCommand { get; private set; }

		/// <summary>
		/// Defines the MoveToPositionCommand
		/// </summary>
		public BelradorCommand MoveToPositionCommand { get; private set; }

		/// <summary>
		/// Defines the MoveXRelativeCommand
		/// </summary>
		public BelradorCommand MoveXRelativeCommand { get; private set; }

		/// <summary>
		/// Defines the UpCommand
		/// </summary>
		public BelradorCommand UpCommand { get; private set; }
		#endregion

		//****************************************************************************

		#region Methods

		private void Initialize()
		{
			SubscribeToEvents();

			// Every command is enabled only while the 7410 is communicating.
			ClearStallsCommand = new BelradorCommand(ClearStallsCommandExecute, CanExecute, false);
			DownCommand = new BelradorCommand(DownCommandExecute, CanExecute, false);
			HomeCommand = new BelradorCommand(HomeCommandExecute, CanExecute, false);
			MoveToPositionCommand = new BelradorCommand(MoveToPositionCommandExecute, CanExecute, false);
			MoveXRelativeCommand = new BelradorCommand(MoveXRelativeCommandExecute, CanExecute, false);
			UpCommand = new BelradorCommand(UpCommandExecute, CanExecute, false);
		}

		private void SubscribeToEvents()
		{
			// The instrument is subscribed before commands exist, so state changes reach the view
			// from the start.
			if (Instrument7410 != null) Instrument7410.PropertyChanged += Instrument7410_PropertyChanged;
		}

		private void UnsubscribeFromEvents()
		{
			if (Instrument7410 != null) Instrument7410.PropertyChanged -= Instrument7410_PropertyChanged;
		}

		public void Instrument7410_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The name is re-raised unchanged. This works only for properties that share a name
			// with one here, such as IsMoving, IsStalled, IsGripperRaised and XPosition.
			RaisePropertyChanged(e.PropertyName);
		}

		private bool CanExecute(object arg)
		{
			return IsCommunicating;
		}

		/// <summary>
		/// Method to execute the Clear Stalls Command action
		/// </summary>
		/// <param name="arg">Parameter of type <see cref="object"/></param>
		private void ClearStallsCommandExecute(object arg)
		{
			Instrument7410.ClearStalls();
		}

		/// <summary>
		/// Method to execute the DownCommandExecute action
		/// </summary>
		/// <param name="arg">Parameter of type <see cref="object"/></param>
		private void DownCommandExecute(object arg)
		{
			Instrument7410.LowerGripper();
		}

		/// <summary>
		/// Method to execute the HomeCommand action
		/// </summary>
		/// <param name="arg">Parameter of type <see cref="object"/></param>
		private void HomeCommandExecute(object arg)
		{
			Instrument7410.HomeExecute();
		}

		/// <summary>
		/// Method to execute the MoveToPositionCommand action
		/// </summary>
		/// <param name="arg">The position to move to</param>
		private void MoveToPositionCommandExecute(object arg)
		{
			// The argument is passed as text, and a null argument throws here.
			Instrument7410.MoveToPosition(arg.ToString());
		}

		/// <summary>
		/// Method to execute the MoveXRelativeCommand action
		/// </summary>
		/// <param name="arg">The distance to move</param>
		private void MoveXRelativeCommandExecute(object arg)
		{
			// The relative distance is passed as text, and parsing is left to the instrument.
			Instrument7410.MoveRelative(arg.ToString());
		}

		/// <summary>
		/// Method to execute the UpCommand action
		/// </summary>
		/// <param name="arg">Parameter of type <see cref="object"/></param>
		private void UpCommandExecute(object arg)
		{
			Instrument7410.RaiseGripper();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					// Unsubscribing stops the longer-lived instrument from keeping this view model
					// alive.
					UnsubscribeFromEvents();
				}

				_Disposed = true;
			}

			base.Dispose(disposing);
		}
	}
}
