/*
 * Mirrors the robot's live state for binding: gripper, sample and up sensors, X/Y motion flags and
 * X/Y/Z positions. The injected constructor subscribes a handler to each of eight Prism events,
 * and each handler copies the event's Value into a property whose private setter raises
 * PropertyChanged only on a real change. Nothing else writes these properties, so they stay at
 * false or zero until the matching event is first published.
 */
using System;
using Belrador.IMS.Events;
using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.E7650.ViewModels
{
	public class RobotStatusViewModel : BelradorViewModelBase
	{
		#region Fields

		bool _IsGripperDetected;
		bool _IsSampleDetected;
		bool _IsUpDetected;
		bool _IsXMoving;
		bool _IsYMoving;
		int _XPosition;
		int _YPosition;
		int _ZPosition;

		#endregion

		#region Constructor

		/// <summary>
		/// Does no setup in either branch and never subscribes, so an instance built this way keeps
		/// its default values.
		/// </summary>
		public RobotStatusViewModel()
		{
			if (IsDesignTime)
			{
			}
		}

		public RobotStatusViewModel(IEventAggregator eventAggregator)
			: base(eventAggregator)
		{
			// Skips subscription when running in a designer, which leaves every property at its
			// default.
			if (IsDesignTime)
				return;

			SubscribeToEvents();
		}

		#endregion

		#region Properties

		public bool IsGripperDetected
		{
			get => _IsGripperDetected;
			private set => SetProperty(ref _IsGripperDetected, value);
		}

		public bool IsSampleDetected
		{
			get => _IsSampleDetected;
			private set => SetProperty(ref _IsSampleDetected, value);
		}

		public bool IsUpDetected
		{
			get => _IsUpDetected;
			private set => SetProperty(ref _IsUpDetected, value);
		}

		public bool IsXMoving
		{
			get => _IsXMoving;
			private set => SetProperty(ref _IsXMoving, value);
		}

		public bool IsYMoving
		{
			get => _IsYMoving;
			private set => SetProperty(ref _IsYMoving, value);
		}

		public int XPosition
		{
			get => _XPosition;
			private set => SetProperty(ref _XPosition, value);
		}

		public int YPosition
		{
			get => _YPosition;
			private set => SetProperty(ref _YPosition, value);
		}

		public int ZPosition
		{
			get => _ZPosition;
			private set => SetProperty(ref _ZPosition, value);
		}

		#endregion

		#region Methods

		void OnIsGripperDetectedCallBack(IsDetectedEventArgs obj)
		{
			IsGripperDetected = obj.Value;
		}

		void OnIsSampleDetectedCallBack(IsDetectedEventArgs obj)
		{
			IsSampleDetected = obj.Value;
		}

		void OnIsUpDetectedCallBack(IsDetectedEventArgs obj)
		{
			IsUpDetected = obj.Value;
		}

		void OnIsXMovingCallBack(IsMovingEventArgs obj)
		{
			IsXMoving = obj.Value;
		}

		void OnIsYMovingCallBack(IsMovingEventArgs obj)
		{
			IsYMoving = obj.Value;
		}

		void OnXPositionChangedCallBack(PositionChangedEventArgs obj)
		{
			XPosition = obj.Value;
		}

		void OnYPositionChangedCallBack(PositionChangedEventArgs obj)
		{
			YPosition = obj.Value;
		}

		void OnZPositionChangedCallBack(PositionChangedEventArgs obj)
		{
			ZPosition = obj.Value;
		}

		void SubscribeToEvents()
		{
			// With no aggregator there is nothing to subscribe to, and the properties stay at
			// their defaults.
			if (EventAggregator is null)
				return;

			// Prism's Subscribe overload without options delivers on the publishing thread and
			// holds the handler by weak reference, so callbacks run on whatever thread publishes
			// and the subscriptions do not keep this view model alive.
			EventAggregator.GetEvent<XPositionChangedEvent>().Subscribe(OnXPositionChangedCallBack);
			EventAggregator.GetEvent<IsGripperDetectedEvent>().Subscribe(OnIsGripperDetectedCallBack);
			EventAggregator.GetEvent<IsXMovingEvent>().Subscribe(OnIsXMovingCallBack);
			EventAggregator.GetEvent<YPositionChangedEvent>().Subscribe(OnYPositionChangedCallBack);
			EventAggregator.GetEvent<IsUpDetectedEvent>().Subscribe(OnIsUpDetectedCallBack);
			EventAggregator.GetEvent<IsSampleDetectedEvent>().Subscribe(OnIsSampleDetectedCallBack);
			EventAggregator.GetEvent<IsYMovingEvent>().Subscribe(OnIsYMovingCallBack);
			EventAggregator.GetEvent<ZPositionChangedEvent>().Subscribe(OnZPositionChangedCallBack);
		}

		#endregion
	}
}
