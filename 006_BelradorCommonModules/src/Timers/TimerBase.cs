/*
 * Builds a blocking step on top of AbstractTimer. DoWork calls Start and starts the timer, then
 * sleeps on the calling thread in Interval steps until a flag ends the run. Finally it dispatches
 * to OnTimeOut, Skip, OnContinue and Finish. Status, error, elapsed and step-state values are not
 * kept here; they are forwarded to the IProcessStatusPublisher given at construction, which is
 * also read back for Error and Status.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Enums;

namespace Belrador.Common.Modules.Timers
{
    public abstract class TimerBase : AbstractTimer
    {
        protected IProcessStatusPublisher ProcessStatusPublisher { get; }

        public TimerBase(IProcessStatusPublisher processStatusPublisher, int interval = 500) : base(interval)
        {
            // The same publisher handles continue-enabled calls until
            // InjectIsContinueEnabledPublisher swaps in another one.
            ProcessStatusPublisher = processStatusPublisher ?? throw new ArgumentNullException("processStatusPublisher", "processStatusPublisher cannot be null");
            _IsContinueEnabledPublisher = processStatusPublisher;
        }

        private string _Description;

        private string _GroupId;

        private string _Name;

        private string _UniqueId;

        private IProcessStatusPublisher _IsContinueEnabledPublisher;

        public virtual string Description
        {
            get
            {
                return _Description;
            }
            protected set
            {
                SetProperty(ref _Description, value);
            }
        }

        internal void InjectIsContinueEnabledPublisher(IProcessStatusPublisher isContinueEnabledPublisher)
        {
            _IsContinueEnabledPublisher = isContinueEnabledPublisher;
        }

        /// <summary>
        /// Error and Status read through to the publisher and raise no change notification of their
        /// own.
        /// </summary>
        public virtual string Error
        {
            get
            {
                return ProcessStatusPublisher.Error;
            }
        }

        public virtual string GroupId
        {
            get
            {
                return _GroupId;
            }
            protected set
            {
                SetProperty(ref _GroupId, value);
            }
        }

        [Obsolete("Please Use Description.", false)]
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            protected set
            {
                SetProperty(ref _Name, value);
            }
        }

        public virtual string Status
        {
            get
            {
                return ProcessStatusPublisher.Status;
            }
        }

        public object Tag { get; set; }

        public virtual string UniqueId
        {
            get
            {
                return _UniqueId;
            }
            protected set
            {
                SetProperty(ref _UniqueId, value);
            }
        }

        /// <summary>
        /// Returns false when Start refuses, on timeout, on error, or when IsStopped is set;
        /// otherwise it returns Finish's result. Finish also runs after a skip or a continue, so a
        /// skipped step with the default hooks returns true.
        /// </summary>
        public virtual bool DoWork()
        {
            try
            {
                if (this.Start() == false)
                    return false;

                StartTimer();

                // The loop also ends when Tmr_Elapsed clears IsTimerRunning or the timer is no
                // longer enabled. Flag changes are noticed within about one interval.
                while (IsTimerRunning)
                {
                    if (IsStopped) { break; }
                    if (IsSkipped) { break; }
                    if (CanContinue && IsContinued) { break; }
                    if (IsTimedOut) { break; }
                    if (IsErrored) { break; }
                    if (IsEnabled == false) { break; }

                    Thread.Sleep(Interval);
                }

                StopTimer();

                // Timeout is checked before error, so a step that is both timed out and errored
                // gets OnTimeOut.
                if (IsTimedOut)
                {
                    OnTimeOut();
                    return false;
                }
                if (IsErrored)
                    return false;
                // Skip's result is ignored.
                if (IsSkipped)
                    Skip();
                if (CanContinue && IsContinued)
                    OnContinue();

                var returnValue = this.Finish();
                if (IsStopped)
                    return false;
                return returnValue;
            }
            catch (Exception ex)
            {
                // With the default OnErrorThrown this rethrows the error wrapped, so the return
                // false below is reached only when a subclass overrides it not to throw.
                OnErrorThrown(ex);
                return false;
            }
        }


        /// <summary>
        /// Continuing turns continue off again through the continue publisher.
        /// </summary>
        protected virtual void OnContinue()
        {
            SetIsContinueEnabled(false);
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Description))
                return base.ToString();
            return Description;
        }

        protected virtual void ClearAll()
        {
            ProcessStatusPublisher.ClearAll();
        }

        protected virtual void ClearElapsed()
        {
            ProcessStatusPublisher.ClearElapsed();
        }

        protected virtual void ClearError()
        {
            ProcessStatusPublisher.ClearError();
        }

        protected virtual void ClearStatus()
        {
            ProcessStatusPublisher.ClearStatus();
        }

        /// <summary>
        /// Finish, Skip and Start are hooks whose defaults all return true, so an unmodified
        /// subclass runs and finishes successfully.
        /// </summary>
        protected virtual bool Finish()
        {
            return true;
        }

        protected bool IsErroredOrSkipped()
        {
            if (IsErrored)
                return true;
            else if (IsSkipped)
                return true;
            return false;
        }

        /// <summary>
        /// For UniqueId "S3" the error text is "S3) Timed Out.".
        /// </summary>
        protected virtual void OnTimeOut()
        {
            SetError($"{UniqueId}) Timed Out.");
        }

        protected virtual bool SetElapsed(TimeSpan value)
        {
            return ProcessStatusPublisher.SetElapsed(value);
        }

        protected virtual bool SetError(string value)
        {
            return ProcessStatusPublisher.SetError(value);
        }

        protected virtual bool SetStatus(string value)
        {
            return ProcessStatusPublisher.SetStatus(value);
        }

        protected virtual void SetIsContinueEnabled(bool value)
        {
            _IsContinueEnabledPublisher.SetIsContinueEnabled(value);
        }

        /// <summary>
        /// The three step-state setters differ only in their key: UniqueId, GroupId, or UniqueId
        /// with GroupId passed as a third argument.
        /// </summary>
        protected virtual void SetStepState(StepStatusTypes status)
        {
            ProcessStatusPublisher.SetStepState(UniqueId, status);
        }

        protected virtual void SetStepStateWithGroupId(StepStatusTypes status)
        {
            ProcessStatusPublisher.SetStepState(GroupId, status);
        }

        protected virtual void SetStepStateWithUniqueAndGroupId(StepStatusTypes status)
        {
            ProcessStatusPublisher.SetStepState(UniqueId, status, GroupId);
        }

        protected virtual bool Skip()
        {
            return true;
        }

        protected virtual bool Start()
        {
            return true;
        }

        protected override void StartTimer()
        {
            base.StartTimer();
        }
    }
}
