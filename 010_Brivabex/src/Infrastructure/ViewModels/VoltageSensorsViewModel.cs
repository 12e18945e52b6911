/*
 * Exposes three calibration items read from analog inputs (Loop, Stream and Trap) together with
 * the current positions of the rotary loop, stream and trap valves. The positions arrive through
 * three Prism events, which the injected constructor subscribes to and Dispose unsubscribes from.
 * The stream position is converted to a string, while the loop and trap positions keep their enum
 * values. Two test methods step the loop and trap positions through a fixed cycle without any
 * event. The parameterless constructor seeds positions instead of subscribing.
 */
using System;
using Belrador.Instruments.AutoSamplers.Rotary.Events;
using Belrador.IMS.Valves.EightPortValve;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class VoltageSensorsViewModel : CalibrationItemViewModelBase<AnalogInEvent, AnalogInEventArgs, double>, IVoltageSensors, IDisposable
    {
        #region Fields

        /// <summary>
        /// The position fields change only through private setters, fed by the event callbacks, the
        /// test methods or the parameterless constructor.
        /// </summary>
        private LoopValvePositions _LoopSelectPosition;
        private string _StreamSelectPosition;
        private TrapValvePositions _TrapSelectPosition;
        /// <summary>
        /// _TestIndex and _TestIndex2 are the cycle counters of the two test methods; each one runs
        /// from 0 to 3 and then wraps.
        /// </summary>
        private int _TestIndex;
        private int _TestIndex2;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// There is no event aggregator here, so nothing is subscribed, and the positions start at
        /// Inline, "2" and M1M2.
        /// </summary>
        public VoltageSensorsViewModel()
        {
            LoopSelectPosition = LoopValvePositions.Inline;
            StreamSelectPosition = "2";
            TrapSelectPosition = TrapValvePositions.M1M2;
        }

        /// <summary>
        /// Subscribing at construction means the callbacks can run as soon as the object exists;
        /// Dispose detaches them.
        /// </summary>
        internal VoltageSensorsViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IVoltageSensors), null, false, 0)
        {
            SubscribeToEvents();
        }

        #endregion Constructors

        #region Properties

        public ICalibration<double> Loop => GetComponent("Loop");

        public LoopValvePositions LoopSelectPosition
        {
            get => _LoopSelectPosition;
            private set => SetProperty(ref _LoopSelectPosition, value);
        }

        public ICalibration<double> Stream => GetComponent("Stream");

        public string StreamSelectPosition
        {
            get => _StreamSelectPosition;
            private set => SetProperty(ref _StreamSelectPosition, value);
        }

        public ICalibration<double> Trap => GetComponent("Trap");

        public TrapValvePositions TrapSelectPosition
        {
            get => _TrapSelectPosition;
            private set => SetProperty(ref _TrapSelectPosition, value);
        }

        #endregion Properties

        #region Virtual Position Switch

        /// <summary>
        /// Each call sets the next position and advances the counter, so the sequence is Unknown,
        /// Inline, Off, Flush, and then Unknown again. Trace: index 3 sets Flush and becomes 4. On
        /// the next call 4 &gt; 3 resets the index to 0, and Unknown is set. Because the reset runs
        /// first, the default case is never reached.
        /// </summary>
        public void TestLoopValvePositions()
        {
            if (_TestIndex > 3)
                _TestIndex = 0;

            switch (_TestIndex)
            {
                case 0:
                    LoopSelectPosition = LoopValvePositions.Unknown;
                    _TestIndex++;
                    break;

                case 1:
                    LoopSelectPosition = LoopValvePositions.Inline;
                    _TestIndex++;
                    break;

                case 2:
                    LoopSelectPosition = LoopValvePositions.Off;
                    _TestIndex++;
                    break;

                case 3:
                    LoopSelectPosition = LoopValvePositions.Flush;
                    _TestIndex++;
                    break;

                default:
                    LoopSelectPosition = LoopValvePositions.Unknown;
                    _TestIndex++;
                    break;
            }
        }

        /// <summary>
        /// The trap valve runs the same cycle (Unknown, M1M2, Off, M2M3, repeating) on its own
        /// counter, so the two tests advance independently.
        /// </summary>
        public void TestTrapValvePositions()
        {
            if (_TestIndex2 > 3)
                _TestIndex2 = 0;

            switch (_TestIndex2)
            {
                case 0:
                    TrapSelectPosition = TrapValvePositions.Unknown;
                    _TestIndex2++;
                    break;

                case 1:
                    TrapSelectPosition = TrapValvePositions.M1M2;
                    _TestIndex2++;
                    break;

                case 2:
                    TrapSelectPosition = TrapValvePositions.Off;
                    _TestIndex2++;
                    break;

                case 3:
                    TrapSelectPosition = TrapValvePositions.M2M3;
                    _TestIndex2++;
                    break;

                default:
                    TrapSelectPosition = TrapValvePositions.Unknown;
                    _TestIndex2++;
                    break;
            }
        }

        #endregion Virtual Position Switch

        #region Call Backs From Services

        private void OnLoopCallBack(RotaryLoopValveChangedEventArgs obj)
        {
            LoopSelectPosition = obj.Value;
        }

        /// <summary>
        /// The eight-port position is stored as text through EightPortValvePositionsConverter,
        /// unlike the loop and trap positions, which keep their enum values.
        /// </summary>
        private void OnStreamCallBack(RotaryStreamValveChangedEventArgs obj)
        {
            StreamSelectPosition = EightPortValvePositionsConverter.ConvertToString(obj.Value);
        }

        private void OnTrapCallBack(RotaryTrapValveChangedEventArgs obj)
        {
            TrapSelectPosition = obj.Value;
        }

        /// <summary>
        /// A null aggregator, as with the parameterless constructor, skips subscribing. The same
        /// handler methods are later passed to Unsubscribe so the subscriptions can be matched.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<RotaryStreamValveChangedEvent>().Subscribe(OnStreamCallBack);
            EventAggregator.GetEvent<RotaryLoopValveChangedEvent>().Subscribe(OnLoopCallBack);
            EventAggregator.GetEvent<RotaryTrapValveChangedEvent>().Subscribe(OnTrapCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<RotaryStreamValveChangedEvent>().Unsubscribe(OnStreamCallBack);
            EventAggregator.GetEvent<RotaryLoopValveChangedEvent>().Unsubscribe(OnLoopCallBack);
            EventAggregator.GetEvent<RotaryTrapValveChangedEvent>().Unsubscribe(OnTrapCallBack);
        }

        #endregion Call Backs From Services

        #region IDisposable Support

        private bool _Disposed;

        /// <summary>
        /// The events are unsubscribed only once, guarded by _Disposed, and base.Dispose is still
        /// called on every call, including repeated ones.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable Support
    }
}
