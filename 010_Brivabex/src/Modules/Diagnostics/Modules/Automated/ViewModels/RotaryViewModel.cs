/*
 * Tracks rotary valve diagnostic results on ten IndicatorViewModel instances in three groups. Four
 * indicators follow RotaryValveResultEvent, keyed by RotaryValveTypes. Three follow trap valve
 * position results and three follow loop valve position results, both through the generic
 * RotaryValvePositionResultEvent. Initialize creates every indicator before SubscribeToEvents, and
 * each handler switches on the event's enum to choose one indicator and calls SetResult on it.
 * Only the internal constructor supplies an aggregator, so without it nothing is subscribed and
 * the indicators keep their initial state.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using System;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class RotaryViewModel : BelradorViewModelBase 
    {
        /// <summary>
        /// Stream, Trap, Loop and Off hold the overall valve results; the TrapX and LoopX fields
        /// hold per-position results.
        /// </summary>
        private IndicatorViewModel _Stream;
        private IndicatorViewModel _Trap;
        private IndicatorViewModel _Loop;
        private IEventAggregator _EventAggregator;
        private IndicatorViewModel _TrapM1M2;
        private IndicatorViewModel _TrapOff;
        private IndicatorViewModel _TrapM2M3;
        private IndicatorViewModel _LoopInline;
        private IndicatorViewModel _LoopOff;
        private IndicatorViewModel _LoopFlush;
        private IndicatorViewModel _Off;

        /// <summary>
        /// Design time returns before Initialize, so every indicator property is null in the
        /// designer.
        /// </summary>
        public RotaryViewModel()
        {
            if (IsDesignTime)
                return;

            Initialize();
        }

        internal RotaryViewModel(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            Initialize();
        }

        /// <summary>
        /// Three indicators share the label "Off": the valve-level _Off, _TrapOff and _LoopOff. In
        /// the view they are told apart only by which property each one is bound through.
        /// </summary>
        private void Initialize()
        {
            _Off = new IndicatorViewModel("Off");
            _Stream = new IndicatorViewModel("Stream");
            _Trap = new IndicatorViewModel("Trap");
            _Loop = new IndicatorViewModel("Loop");

            _TrapM1M2 = new IndicatorViewModel("M1M2");
            _TrapOff = new IndicatorViewModel("Off");
            _TrapM2M3 = new IndicatorViewModel("M2M3");

            _LoopInline = new IndicatorViewModel("Inline");
            _LoopOff = new IndicatorViewModel("Off");
            _LoopFlush = new IndicatorViewModel("Flush");

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_EventAggregator == null)
                return;

            // Only this subscription asks for the UI thread.
            _EventAggregator.GetEvent<RotaryValveResultEvent>().Subscribe(RotaryValveResultOnCallBack, ThreadOption.UIThread);
            // No ThreadOption is given for the trap and loop subscriptions, so Prism's default
            // applies and the handlers run on the publisher's thread. GetEvent keys on the closed
            // generic type, so the trap and loop events are separate event instances even though
            // both use RotaryValvePositionResultEvent.
            _EventAggregator.GetEvent<RotaryValvePositionResultEvent<TrapValvePositions>>().Subscribe(RotaryValveTrapTestResultOnCallBack);
            _EventAggregator.GetEvent<RotaryValvePositionResultEvent<LoopValvePositions>>().Subscribe(RotaryValveLoopTestResultOnCallBack);

        }

        /// <summary>
        /// Routes loop position results: Inline, Off and Flush each go to their own indicator, and
        /// any other LoopValvePositions value is ignored.
        /// </summary>
        private void RotaryValveLoopTestResultOnCallBack(RotaryValvePositionResultEventArgs<LoopValvePositions> obj)
        {
            switch (obj.RotaryValvePosition)
            {
                case LoopValvePositions.Inline:
                    _LoopInline.SetResult(obj);
                    break;
                case LoopValvePositions.Off:
                    _LoopOff.SetResult(obj);
                    break;
                case LoopValvePositions.Flush:
                    _LoopFlush.SetResult(obj);
                    break;
            }
        }

        /// <summary>
        /// Routes trap position results: M1M2, Off and M2M3 each go to their own indicator, and any
        /// other TrapValvePositions value is ignored.
        /// </summary>
        private void RotaryValveTrapTestResultOnCallBack(RotaryValvePositionResultEventArgs<TrapValvePositions> obj)
        {
            switch (obj.RotaryValvePosition)
            {
                case TrapValvePositions.M1M2:
                    _TrapM1M2.SetResult(obj);
                    break;
                case TrapValvePositions.Off:
                    _TrapOff.SetResult(obj);
                    break;
                case TrapValvePositions.M2M3:
                    _TrapM2M3.SetResult(obj);
                    break;
            }
        }

        /// <summary>
        /// Routes overall rotary valve results by RotaryValveTypes; for example, a result with
        /// RotaryValve equal to Trap updates the Trap indicator and leaves the three per-position
        /// trap indicators unchanged.
        /// </summary>
        private void RotaryValveResultOnCallBack(RotaryValveResultEventArgs obj)
        {
            switch (obj.RotaryValve)
            {
                case RotaryValveTypes.Off:
                    _Off.SetResult(obj);
                    break;
                case RotaryValveTypes.Loop:
                    _Loop.SetResult(obj);
                    break;
                case RotaryValveTypes.Trap:
                    _Trap.SetResult(obj);
                    break;
                case RotaryValveTypes.Stream:
                    _Stream.SetResult(obj);
                    break;
            }
        }

        public IndicatorViewModel Off
        {
            get { return _Off; }
        }

        public IndicatorViewModel Stream
        {
            get { return _Stream; }
        }

        public IndicatorViewModel Trap
        {
            get { return _Trap; }
        }

        public IndicatorViewModel Loop
        {
            get { return _Loop; }
        }

        public IndicatorViewModel TrapM1M2
        {
            get { return _TrapM1M2; }
        }

        public IndicatorViewModel TrapOff
        {
            get { return _TrapOff; }
        }

        public IndicatorViewModel TrapM2M3
        {
            get { return _TrapM2M3; }
        }

        public IndicatorViewModel LoopInline
        {
            get { return _LoopInline; }
        }

        public IndicatorViewModel LoopOff
        {
            get { return _LoopOff; }
        }

        public IndicatorViewModel LoopFlush
        {
            get { return _LoopFlush; }
        }
    }
}
