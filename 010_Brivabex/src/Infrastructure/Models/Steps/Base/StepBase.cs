/*
 * Abstract base for process steps: the constructor seeds the id fields and an enabled 60-minute
 * timeout, OnTickBeginning throws when a heater safety trip is reported, and OnErrorThrown logs
 * the exception and passes its message to SetError, which prefixes the step id. Valve moves go
 * through SetValvesAndGetSuccess, which latches IsValveMovementFinished so the controller is not
 * called again after it reports completion. The status helpers format actual against setpoint
 * values before calling SetStatus.
 */
using Belrador.Common.Functions;
using Belrador.Common.Functions.Formats.DateTimes;
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Core.Base;
using System;
using System.Linq;

namespace Brivabex.Infrastructure.Models.Steps.Base
{
    internal abstract class StepBase : CoreBase
    {
        #region Fields

        private Boolean _Disposed = false;

        #endregion Fields

        #region Construction

        public StepBase(CoreBase core, IProcessStatusPublisher processStatusPublisher, String id) : base(core, processStatusPublisher)
        {
            // The same id serves as unique id, group id and description until a derived step
            // changes them.
            UniqueId = id;
            GroupId = id;
            Description = id;
            TimeOutMinutes = 60.0;
            IsTimeOutEnabled = true;
        }

        #endregion Construction

        #region Protected Methods

        /// <summary>
        /// Stops the step with an error when any heater safety has been tripped.
        /// </summary>
        protected override void OnTickBeginning()
        {
            // Derived steps can set DisableHeaterSafetyTripCheck to skip this. The message lists
            // only entries currently marked tripped, and if none are marked despite
            // IsAnySafetyTripped, nothing is thrown.
            if (!DisableHeaterSafetyTripCheck && IsAnySafetyTripped)
            {
                var safetyTrips = SafetyTrips.AllSafetyTripInfo.Where(q => q.IsSafetyTripped)?.ToList();
                if (safetyTrips?.Any() == true)
                {
                    var trips = String.Join(", ", safetyTrips);
                    var m = $"Heater safety has been tripped: {trips}";
                    throw new Exception(m);
                }
            }
        }
        protected Boolean DisableHeaterSafetyTripCheck { get; set; }

        /// <summary>
        /// Logs the error and sets the status of the step.
        /// </summary>
        /// <param name="ex">The ex.</param>
        protected override void OnErrorThrown(Exception ex)
        {
            DebugLog.WriteToLog(Paths.Current.Logs, ex, string.Empty);
            SetError(ex.Message, true);
        }

        /// <summary>
        /// Sets the error message on the step
        /// </summary>
        protected virtual Boolean SetError(String value, Boolean isErrored = true)
        {
            String message = String.Empty;
            // The prefix check avoids doubling the label: with id "S1", both "Timeout" and "Error:
            // Timeout" become "S1) Error: Timeout". A null value throws here.
            if (value.Contains("Error:"))
                message = $"{UniqueId}) {value}";
            else
                message = $"{UniqueId}) Error: {value}";

            // IsErrored takes the caller's flag before the base SetError gets the prefixed
            // message; its result is returned.
            IsErrored = isErrored;
            return base.SetError(message);
        }
        protected Boolean IsValveMovementFinished { get; set; }

        #region Set Valves
        /// <summary>
        /// Sets the valves and gets the success.
        /// </summary>
        /// <param name="sv">The sv.</param>
        /// <param name="tv">The tv.</param>
        /// <param name="lv">The lv.</param>
        protected Boolean SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions sv, Enums.TrapValvePositions tv, Enums.LoopValvePositions lv, Boolean is7200LoopValveInstalled)
        {
            // After completion, later calls return true without commanding the valves again, until
            // a derived class clears IsValveMovementFinished.
            if (!IsValveMovementFinished)
                IsValveMovementFinished = SetValves(sv, tv, lv, is7200LoopValveInstalled);

            return IsValveMovementFinished;
        }
        /// <summary>
        /// Sets the valves.
        /// </summary>
        /// <param name="sv">The sv.</param>
        /// <param name="tv">The tv.</param>
        /// <param name="lv">The lv.</param>
        protected Boolean SetValves(Belrador.IMS.Enums.EightPortValvePositions sv, Enums.TrapValvePositions tv, Enums.LoopValvePositions lv, Boolean is7200LoopValveInstalled)
        {
            // The controller reports whether the move is finished; its status message, when not
            // blank, becomes the step status on every call.
            var finished = Instrument.Instrument7200.RotaryValveController.SetValves(sv, tv, lv, is7200LoopValveInstalled);
            if (!String.IsNullOrWhiteSpace(Instrument.Instrument7200.RotaryValveController.ValveStatusMessage))
                SetStatus(Instrument.Instrument7200.RotaryValveController.ValveStatusMessage);

            if (finished)
            {
                // On completion the step timer start is reset, so later timing starts from this
                // point.
                ResetTimerStartTime();
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Set Valves

        #region Set Status

        /// <summary>
        /// TimeSpan and Double overloads let callers pass either form.
        /// </summary>
        protected void SetStatusByMinutes(String message, TimeSpan actual, TimeSpan setpoint) => SetStatus(Minutes.Format(message, actual, setpoint));
        protected void SetStatusByMinutes(String message, Double actual, Double setpoint) => SetStatus(Minutes.Format(message, actual, setpoint));

        protected void SetStatusBySeconds(String message, TimeSpan actual, TimeSpan setpoint) => SetStatus(Seconds.Format(message, actual, setpoint));
        protected void SetStatusBySeconds(String message, Double actual, Double setpoint) => SetStatus(Seconds.Format(message, actual, setpoint));

        protected void SetStatusByTemperature(String message, Double actual, Double setpoint) => SetStatus(Belrador.Common.Functions.Formats.Status.Temperatures.Format(message, actual, setpoint));

        #endregion Set Status

        #endregion Protected Methods

        #region Disposal Methods

        /// <summary>
        /// Disposes the step.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return early; the flag is set only after the base class has disposed.
            if (_Disposed) return;

            if (disposing)
            {
            }

            base.Dispose(disposing);
            _Disposed = true;
        }

        #endregion Disposal Methods
    }
}
