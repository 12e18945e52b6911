/*
 * Watches one temperature zone for unsafe heating and latches a trip when a check fails. The
 * owning zone controller calls Control with its latest readings. Control decides once whether
 * monitoring applies, then runs the max temperature, min temperature, slow rise and
 * rise-fluctuation checks with that answer. Each check keeps its own consecutive-failure counter
 * or history and clears it whenever monitoring does not apply, so a fault must persist across
 * successive calls. A trip goes through SetIsSafetyTripped, which raises SafetyTripped to the zone
 * controller, writes the safety log and publishes on the event aggregator; ResetSafety clears the
 * counters and the latch.
 */
using Belrador.Common.Collections;
using Belrador.Common.Utils;
using Belrador.Logging;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Events;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    internal sealed class SafetyController : EventAggregatorBase, INotifySafetyTripped
    {
        #region Fields (9)

        // delays to prevent momentary spikes from messing with the ovens
        private const double INITIAL_DELAY_SECS = 8;
        // no progress: if the heater is pegged and no progress is made after 120 seconds, fault!
        private const double MAX_SECONDS_NO_PROGRESS = 120;
        // "majority of temps": an average of just two readings at GoFlo may be pulled down as 
        // a result of a warm IPA bath injection, so the readings of the wafers won't be counted towards the average.                
        private const double WITHIN_SETPOINT_RANGE = 15;
        /// <summary>
        /// Seconds represented by one failure count, used only to turn fault counts into the time
        /// spans printed in rise-rate messages; 150 counts print as 60.0 secs.
        /// </summary>
        private const double UNICARD_COMM_CONVERT_COUNT_TO_SECONDS = .4;
        /// <summary>
        /// Owning zone; every check reads its live heater power, rise, setpoint, board number and
        /// name through this reference.
        /// </summary>
        private readonly TemperatureZoneController _Controller;
        /// <summary>
        /// Baseline average and its time, captured on the first monitored pass of
        /// CheckTotalProgress and cleared whenever monitoring does not apply.
        /// </summary>
        private double? _InitialReading;
        private DateTime? _InitialReadingTimeStamp;
        /// <summary>
        /// Consecutive monitored Control calls whose average is at or above MaxTemperature; capped
        /// at 10000 and zeroed by any passing or unmonitored call.
        /// </summary>
        private int _MaxTempFaultCount;

        /// <summary>
        /// Consecutive monitored calls with a known rise rate below MinRiseRate.
        /// </summary>
        private int _MinRiseRateFaultCount;
        /// <summary>
        /// Consecutive monitored calls whose average is at or below MinTemperature.
        /// </summary>
        private int _MinTempFaultCount;
        /// <summary>
        /// Replaced wholesale by SetSafetyConfig; every limit property reads through it, so a new
        /// config takes effect on the next Control call.
        /// </summary>
        private SafetyConfig _SafetyConfig;

        #endregion Fields (9)

        #region Constructors (1)

        /// <summary>
        /// Starts from a built-in config with five allowed faults and a minimum rise rate of 2,
        /// used until SetSafetyConfig supplies another. The zone controller passes itself in, so
        /// the two objects reference each other.
        /// </summary>
        public SafetyController(IEventAggregator eventAggregator, TemperatureZoneController controller)
            : base(eventAggregator)
        {
            _Controller = controller;
            _SafetyConfig = new SafetyConfig(false);
            _SafetyConfig.SetMaxFaultCount(5);
            _SafetyConfig.SetMinRiseRate(2);
            _MaxTempFaultCount = 0;
            _MinTempFaultCount = 0;
            _MinRiseRateFaultCount = 0;
            IsSafetyTripped = false;
        }

        #endregion Constructors (1)

        #region Properties (11)

        public bool IsSafetyEnabled { get { return _SafetyConfig.IsSafetyEnabled; } }

        public bool IsSafetyTripped { get; private set; }
        public int MaxFaultCount { get { return _SafetyConfig.MaxFaultCount; } }

        public double MaxRiseRateDelta { get { return _SafetyConfig.MaxRiseRateDelta; } }

        public int MaxRiseRateFaultCount { get { return _SafetyConfig.MaxRiseRateFaultCount; } }

        public double MaxTemperature { get { return _SafetyConfig.MaxTemperature; } }

        public double MinRiseRate { get { return _SafetyConfig.MinRiseRate; } }

        public double MinTemperature { get { return _SafetyConfig.MinTemperature; } }

        /// <summary>
        /// LogDirectory is joined by plain concatenation, so it needs its trailing separator; a
        /// directory of Logs/ gives Logs/HeaterSafetyLog.txt.
        /// </summary>
        public string SafetyLogFilePath { get { return _SafetyConfig.LogDirectory + "HeaterSafetyLog.txt"; } }

        public bool VerboseDebugOutput { get { return _SafetyConfig.VerboseDebugOutput; } }

        /// <summary>
        /// Per-zone verbose log; board 2 with zone name Oven under Logs/ gives
        /// Logs/Board2OvenSafetyLog.txt.
        /// </summary>
        public string VerboseLogFilePath { get { return String.Format("{0}Board{1}{2}SafetyLog.txt", _SafetyConfig.LogDirectory, _Controller.BoardNumber, _Controller.Name); } }

        public bool VerboseLogging { get { return _SafetyConfig.VerboseLogging; } }

        #endregion Properties (11)

        #region Events (1)

        /// <summary>
        /// The event is reachable only through INotifySafetyTripped; the zone controller subscribes
        /// through that interface and forwards outside subscriptions the same way.
        /// </summary>
        event EventHandler<SafetyEventArgs> INotifySafetyTripped.SafetyTripped
        {
            add { _SafetyTripped += value; }
            remove { _SafetyTripped -= value; }
        }

        private event EventHandler<SafetyEventArgs> _SafetyTripped;

        #endregion Events (1)

        #region Methods (22)

        /// <summary>
        /// Zeroes the three fault counters and clears the latch; the rise-rate history and the
        /// progress baseline are left as they are. Clearing also raises SafetyTripped with a false
        /// value and writes it to the safety log.
        /// </summary>
        public void ResetSafety()
        {
            _MaxTempFaultCount = 0;
            _MinTempFaultCount = 0;
            _MinRiseRateFaultCount = 0;
            SetIsSafetyTripped(false, string.Empty);
        }

        /// <summary>
        /// Runs the notification path on every call, even when the value is unchanged: the local
        /// event and the safety log file always fire. The aggregator SafetyEvent is published only
        /// on a real change, which is also what the method returns.
        /// </summary>
        public bool SetIsSafetyTripped(bool value, string message)
        {
            Debug.WriteLine($"Safety trip is set to {value}");
            var isChanged = value != IsSafetyTripped;
            // The latch is updated before the event is raised because the zone controller's
            // handler reads IsSafetyTripped to decide whether to shut the heater down.
            IsSafetyTripped = value;
            var safetyEventArgs = new SafetyEventArgs(value,
                                                      message,
                                                      _Controller.BoardNumber,
                                                      _Controller.Name);
            RaiseSafetyTripped(safetyEventArgs);
            Debug.WriteLine(safetyEventArgs.ToString());
            LogWriter.WriteToFile(SafetyLogFilePath, DateTime.Now.ToString() + " - " + safetyEventArgs.ToString());
            if (isChanged) EventAggregator?.GetEvent<SafetyEvent>().Publish(safetyEventArgs);
            return isChanged;
        }

        /// <summary>
        /// canMonitor is computed once and shared by all four checks, so a trip raised by an
        /// earlier check does not stop the later ones in the same call. A second trip there only
        /// logs and raises the local event again, with no aggregator publish, because the value is
        /// already true.
        /// </summary>
        internal void Control(IEnumerable<double> readings)
        {
            var canMonitor = GetCanMonitor(readings);
            CheckMaxTemperature(canMonitor, readings);
            CheckMinTemperature(canMonitor, readings);
            CheckMinRiseRate(canMonitor, readings);
            CheckRiseRateDelta(canMonitor);
        }

        /// <summary>
        /// Fault counters, the rise-rate history and the latch are kept across a swap.
        /// </summary>
        internal void SetSafetyConfig(SafetyConfig value)
        {
            _SafetyConfig = value;
        }

        private void CheckMaxTemperature(bool canMonitor, IEnumerable<double> readings)
        {
            if (!canMonitor)
            {
                ResetMaxTempFaultCount();
                return;
            }
            // Average never sees an empty sequence here: canMonitor is only true when
            // GetAreMajorityOfReadingsUnderSetpoint found at least one reading.
            var averageTemp = readings.Average();
            if (averageTemp < MaxTemperature)
            {
                ResetMaxTempFaultCount();
                return;
            }
            // Capped so a long-running fault cannot overflow the int.
            if (_MaxTempFaultCount < 10000) _MaxTempFaultCount++;
            if (_MaxTempFaultCount > 0)
            {
                var safetyMsg = $"[Bd {_Controller.BoardNumber}][{_Controller.Name}] {_Controller.GetStatus("")} Power: {_Controller.HeaterPower} Avg Temp: {averageTemp.ToString("N2")} Max Temp: {MaxTemperature.ToString()} Fault Cnt: {_MaxTempFaultCount} Max Faults: {MaxFaultCount}";
                if (VerboseDebugOutput) Debug.WriteLine(safetyMsg);
                if (VerboseLogging) LogWriter.WriteToFile(VerboseLogFilePath, DateTime.Now.ToString() + " - " + safetyMsg);
            }
            // Strictly greater, so the trip fires on call MaxFaultCount + 1; with a limit of 5,
            // six consecutive hot averages are needed.
            if (_MaxTempFaultCount > MaxFaultCount)
            {
                SetIsSafetyTripped(true, $"Max Temp Exceeded: {averageTemp.ToString("N0")} ({MaxTemperature.ToString("N0")})");
            }
        }

        private void CheckMinRiseRate(bool canMonitor, IEnumerable<double> readings)
        {
            // canMonitor is false if the heater power is below a certain threshold
            if (!canMonitor)
            {
                ResetMinRiseRateFaultCount();
                return;
            }
            // get the heater rise rate
            var riseRate = _Controller.Rise;
            // No rise value means no evidence either way, so the streak restarts rather than
            // counting.
            if (riseRate == null)
            {
                ResetMinRiseRateFaultCount();
                return;
            }
            if (riseRate >= MinRiseRate)
            {
                ResetMinRiseRateFaultCount();
                return;
            }
            if (_MinRiseRateFaultCount < 10000) _MinRiseRateFaultCount++;
            double throttle = 0;
            try
            {
                // Share of the allowed streak used so far, printed only to debug output; 30 faults
                // against a limit of 150 prints 20.0%.
                throttle = _MinRiseRateFaultCount / (double)MaxRiseRateFaultCount;
            }
            catch { }
            if (VerboseDebugOutput) Debug.WriteLine("Percent of Max " + throttle.ToString("P1"));
            var safetyMsg = $"[Bd {_Controller.BoardNumber}][{_Controller.Name}][{_Controller.GetStatus("")} Power: {_Controller.HeaterPower}] [Rise Rate: {riseRate.Value}][Min Rise Rate: {MinRiseRate}][Time Under Min Rise Rate: {ConvertFailCountIntoTimeSpan(_MinRiseRateFaultCount).TotalSeconds.ToString("N1")} secs] [Max Time Allowed: {ConvertFailCountIntoTimeSpan(MaxRiseRateFaultCount).TotalSeconds.ToString("N1")} secs]";
            if (VerboseDebugOutput) Debug.WriteLine(safetyMsg);
            if (VerboseLogging) LogWriter.WriteToFile(VerboseLogFilePath, DateTime.Now.ToString() + " - " + safetyMsg);
            // As with the temperature checks, the trip needs one failure more than the limit; the
            // message shows the first and last readings of this call.
            if (_MinRiseRateFaultCount > MaxRiseRateFaultCount)
            {
                var firstReading = readings.FirstOrDefault();
                var lastReading = readings.LastOrDefault();
                SetIsSafetyTripped(true, $"Rise Rate too slow: {firstReading.ToString("N0")} ({lastReading.ToString("N0")})");
            }
        }

        private void CheckMinTemperature(bool canMonitor, IEnumerable<double> readings)
        {
            // no monitoring before temp readings have all gotten below the setpoint - because they are initially way too high
            if (!canMonitor)
            {
                ResetMinTempFaultCount();
                return;
            }
            var averageTemp = readings.Average();
            // In both temperature checks a value exactly equal to the limit counts as a fault.
            if (averageTemp > MinTemperature)
            {
                ResetMinTempFaultCount();
                return;
            }
            if (_MinTempFaultCount < 10000) _MinTempFaultCount++;
            if (_MinTempFaultCount > 0)
            {
                var safetyMsg = $"[Bd {_Controller.BoardNumber}][{_Controller.Name}] {_Controller.GetStatus("")} Power: {_Controller.HeaterPower} Avg Temp: {averageTemp.ToString("N2")} Min Temp: {MinTemperature.ToString()} Fault Cnt: {_MinTempFaultCount} Max Faults: {MaxFaultCount}";
                if (VerboseDebugOutput) Debug.WriteLine(safetyMsg);
                if (VerboseLogging) LogWriter.WriteToFile(VerboseLogFilePath, DateTime.Now.ToString() + " - " + safetyMsg);
            }
            if (_MinTempFaultCount > MaxFaultCount)
            {
                SetIsSafetyTripped(true, $"Min Temp Exceeded: {averageTemp.ToString("N0")} ({MinTemperature.ToString("N0")})");
            }
        }

        /// <summary>
        /// Measures how jumpy the rise rate is using a window of recent values, evaluated only once
        /// the window is full.
        /// </summary>
        private void CheckRiseRateDelta(bool canMonitor)
        {
            // determine fluctuations in rise rate
            if (!canMonitor)
            {
                // Any unmonitored call or missing rise value empties the window, so the first
                // evaluation needs 80 consecutive usable samples.
                _HistoricalRiseRates.Clear();
                return;
            }
            // no historical data to use in calculation
            if (_Controller.Rise == null)
            {
                _HistoricalRiseRates.Clear();
                return;
            }
            _HistoricalRiseRates.Enqueue(_Controller.Rise.Value);
            if (!_HistoricalRiseRates.IsFull) return;
            double? previousRiseRateValue = null;
            var deltas = new List<double>();
            var count = _HistoricalRiseRates.Count();
            foreach (var historialRiseRate in _HistoricalRiseRates)
            {
                var riseRate = historialRiseRate;
                // Absolute step between neighbours, so 80 samples yield 79 deltas; rises of 2, 3
                // and 1 give deltas 1 and 2, averaging 1.5.
                if (previousRiseRateValue != null) deltas.Add(Math.Abs(riseRate - previousRiseRateValue.Value));
                previousRiseRateValue = riseRate;
            }
            var averageRiseRateDelta = deltas.Average();
            var safetyMsg = $"[Bd {_Controller.BoardNumber}][{_Controller.Name}] {_Controller.GetStatus("")} Power: {_Controller.HeaterPower} Avg Rise Rate Delta: {averageRiseRateDelta.ToString("N2")} Max Rise Rate Delta: {MaxRiseRateDelta}";
            // Verbose output starts above an average step of 1, regardless of the trip limit.
            if (averageRiseRateDelta > 1 && VerboseDebugOutput) Debug.WriteLine(safetyMsg);
            if (averageRiseRateDelta > 1 && VerboseLogging) LogWriter.WriteToFile(VerboseLogFilePath, DateTime.Now.ToString() + " - " + safetyMsg);
            // No fault counter here: a single average above MaxRiseRateDelta trips at once.
            if (averageRiseRateDelta > MaxRiseRateDelta) SetIsSafetyTripped(true, "Large rise rate fluctuations detected, shutting down heater");
        }

        /// <summary>
        /// Begin tracking how much progress is being made.
        /// </summary>
        private void CheckTotalProgress(bool canMonitor, IEnumerable<double> readings)
        {
            // no monitoring before temp readings have all gotten below the setpoint - because they are initially way too high
            if (!canMonitor)
            {
                _InitialReading = null;
                _InitialReadingTimeStamp = null;
                return;
            }
            // set the value of the reading if there's not one specified
            // set the value of the timestamp if there's not one specified
            if (_InitialReading is null || _InitialReadingTimeStamp is null)
            {
                // The first monitored pass sets the baseline, so degreesOfProgress starts at 0 and
                // the clock starts now.
                _InitialReading = readings.Average();
                _InitialReadingTimeStamp = DateTime.Now;
            }
            var currentAverageReading = readings.Average();
            var degreesOfProgress = currentAverageReading - _InitialReading;
            var secondsWithoutProgress = DateTime.Now - _InitialReadingTimeStamp.Value;
            // A progress under 10 degrees only selects the status message; the trip condition
            // below looks only at time elapsed since the baseline, which is reset only when
            // monitoring stops applying.
            if (degreesOfProgress < 10)
            {
                // print status of heater with no or little progress
                var safetyMsg = $"[Bd {_Controller.BoardNumber}][{_Controller.Name}] {_Controller.GetStatus("")} Power: {_Controller.HeaterPower} Initial Temp: {_InitialReading.GetValueOrDefault().ToString("N2")} Current Temp: {currentAverageReading.ToString("N2")} Seconds No Progress: {secondsWithoutProgress.TotalSeconds.ToString("N0")}";
                if (VerboseDebugOutput) Debug.WriteLine(safetyMsg);
                if (VerboseLogging) LogWriter.WriteToFile(VerboseLogFilePath, DateTime.Now.ToString() + " - " + safetyMsg);
            }
            if (secondsWithoutProgress.TotalSeconds > MAX_SECONDS_NO_PROGRESS)
            {
                SetIsSafetyTripped(true, $"No Progress Time Exceeded: {_InitialReading.GetValueOrDefault().ToString("N0")} ({currentAverageReading.ToString("N0")})");
            }
        }

        /// <summary>
        /// Linear conversion: 25 counts become 10 seconds.
        /// </summary>
        private TimeSpan ConvertFailCountIntoTimeSpan(int failCount)
        {
            double seconds = UNICARD_COMM_CONVERT_COUNT_TO_SECONDS * failCount;
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Counts readings more than WITHIN_SETPOINT_RANGE below setpoint. With setpoint 200 the
        /// cutoff is 185: readings 180, 182, 184, 190 give 3 of 4 = 0.75 and pass, while 180, 184,
        /// 186, 190 give 0.5 and fail. A null or empty sequence returns false, which blocks
        /// monitoring.
        /// </summary>
        private bool GetAreMajorityOfReadingsUnderSetpoint(IEnumerable<double> readings)
        {
            if (readings == null || !readings.Any()) return false;
            // count the number of readings that are tracking the spt
            double numberOfReadingsTrackingSetpoint = readings.Count(q => q < _Controller.Setpoint - WITHIN_SETPOINT_RANGE);
            // determine the percentage
            double percent = numberOfReadingsTrackingSetpoint / readings.Count();
            // if percent is at least 75%, then return true, else return false
            if (percent >= .75)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Monitoring applies only while the heater is at its allowed maximum and at least three
        /// quarters of the readings sit well below setpoint, that is during a full-power climb.
        /// Initial delay, disabled safety, a latched trip or low power each block it.
        /// </summary>
        private bool GetCanMonitor(IEnumerable<double> readings)
        {
            // Checked first so the delay timer starts on the very first Control call, whatever the
            // other conditions.
            if (GetIsInitialDelay()) return false;
            // if safety monitoring has been disabled for an individual controller
            if (!IsSafetyEnabled) return false;
            // this safety monitoring module (a higher level of one) gets reset after someone thinks they've fixed the problem.
            if (IsSafetyTripped) return false;
            // this is not just "power below max", but actually "power is 0"
            if (!GetIsHeaterAtFullAllowablePower()) return false;
            // A threshold of 0 or less never blocks; otherwise power must be strictly above it.
            if (GetIsPowerBelowMinMonitoringThreshold()) return false;
            if (GetAreMajorityOfReadingsUnderSetpoint(readings)) return true;
            else return false;
        }

        /// <summary>
        /// True only when power and max are both non-zero and power has reached max; with max 80,
        /// power 79 is false and 80 is true.
        /// </summary>
        private bool GetIsHeaterAtFullAllowablePower()
        {
            if (_Controller.HeaterPower == 0) return false;
            if (_Controller.HeaterMax == 0) return false;
            if (_Controller.HeaterPower < _Controller.HeaterMax) return false;
            return true;
        }

        private bool GetIsInitialDelay()
        {
            // Once cleared the flag stays false, so the timer matters only during the first
            // seconds after the first call.
            if (!_IsInitialDelay) return false;
            if (!_InitialDelayTimer.IsRunning) _InitialDelayTimer.Start();
            // Strictly more than INITIAL_DELAY_SECS must pass.
            if (_InitialDelayTimer.Elapsed.TotalSeconds > INITIAL_DELAY_SECS)
            {
                _IsInitialDelay = false;
            }
            return _IsInitialDelay;
        }

        private bool GetIsPowerBelowMinMonitoringThreshold()
        {
            if (_SafetyConfig.MinMonitoringThreshold <= 0) return false;
            if (_Controller.HeaterPower > _SafetyConfig.MinMonitoringThreshold) return false;
            return true;
        }

        private void RaiseSafetyTripped(SafetyEventArgs safetyEventArgs)
        {
            // Raised with a null sender, so subscribers must take board and zone from the event
            // args.
            _SafetyTripped?.Invoke(null, safetyEventArgs);
        }

        private void ResetMaxTempFaultCount()
        {
            _MaxTempFaultCount = 0;
        }

        private void ResetMinRiseRateFaultCount()
        {
            _MinRiseRateFaultCount = 0;
        }

        private void ResetMinTempFaultCount()
        {
            _MinTempFaultCount = 0;
        }

        #endregion Methods (22)
        #region Fields (4)

        /// <summary>
        /// Window of recent rise rates for CheckRiseRateDelta, sized for 80 entries.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _HistoricalRiseRates = new FixedConcurrentQueue<double>(80);

        /// <summary>
        /// Started lazily by GetIsInitialDelay, not in the constructor.
        /// </summary>
        private readonly BelradorStopwatch _InitialDelayTimer = new BelradorStopwatch();
        private bool _IsInitialDelay = true;

        #endregion Fields (4)
    }
}
