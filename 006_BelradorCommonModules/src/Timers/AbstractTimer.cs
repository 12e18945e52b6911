/*
 * Runs an abstract Tick on a repeating System.Timers.Timer while a set of state flags allows it.
 * Each Elapsed goes through Tmr_Elapsed, which drops overlapping calls and stops on skip or stop.
 * It then calls TickWrapper and checks the timeout measured from TimerStartTime. TickWrapper
 * consults CanTickRun, calls OnTickBeginning and Tick, and sends any exception to OnErrorThrown.
 * Subclasses call StartTimer and StopTimer, and IsTimerRunning tells a waiting caller when the
 * timer has stopped itself.
 */
using System;
using System.Timers;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Timers
{
    public abstract class AbstractTimer : BindableBase, IDisposable
    {
        /// <summary>
        /// The interval is in milliseconds; the default creates a 500 ms timer.
        /// </summary>
        public AbstractTimer(int interval = 500)
        {
            Interval = interval;
            Initialize();
        }
        /// <summary>
        /// Set while one Elapsed call is being handled. A later Elapsed raised on another thread
        /// before that call finishes returns at once, so that tick is dropped rather than queued.
        /// </summary>
        private bool _rp;
        private System.Timers.Timer _Tmr;
        private bool _Disposed;

        public int Interval
        {
            get;
            private set;
        }

        public bool IsEnabled
        {
            get
            {
                if (Tmr != null)
                    return Tmr.Enabled;
                else return false;

            }
        }

        public bool IsErrored { get; set; }
        public bool IsSkipped { get; set; }
        public bool CanContinue { get; set; }
        public bool IsContinued { get; set; }
        public bool IsStopped { get; set; }
        public bool IsTimedOut { get; set; }
        public bool IsTimeOutEnabled { get; set; }
        public bool IsTimerRunning { get; private set; }

        public double TimeOutMinutes { get; set; }

        public DateTime TimerStartTime { get; private set; }

        /// <summary>
        /// Moving the Elapsed subscription along with the field keeps the handler attached only to
        /// the current timer.
        /// </summary>
        private System.Timers.Timer Tmr
        {
            get
            {
                return _Tmr;
            }
            set
            {
                if (_Tmr != null)
                    _Tmr.Elapsed -= Tmr_Elapsed;
                _Tmr = value;
                if (_Tmr != null)
                    _Tmr.Elapsed += Tmr_Elapsed;
            }
        }

        protected abstract void Tick();


        //This public method is used to set the start time of the timer when did work isn't used.
        public void ResetTimerStartTime()
        {
            TimerStartTime = DateTime.Now;
        }

        protected virtual void StartTimer()
        {
            IsTimerRunning = true;
            TimerStartTime = DateTime.Now;
            Tmr.Start();
        }

        /// <summary>
        /// Stopping does not clear IsTimerRunning; only Tmr_Elapsed does that.
        /// </summary>
        protected void StopTimer()
        {
            Tmr.Stop();
        }

        /// <summary>
        /// IsContinued blocks ticks only when CanContinue is also true.
        /// </summary>
        protected virtual bool CanTickRun()
        {
            if (IsErrored || IsSkipped || IsTimedOut || IsStopped || (CanContinue && IsContinued))
                return false;
            else
                return true;
        }

        private void TickWrapper()
        {
            try
            {
                if (CanTickRun() == false)
                    return;
                OnTickBeginning();
                Tick();
            }
            catch (Exception ex)
            {
                this.Exception = ex;
                OnErrorThrown(ex);
            }
        }

        public Exception Exception { get; private set; }

        protected virtual void OnTickBeginning()
        { }

        /// <summary>
        /// The default wraps the error in a new exception whose message is the concrete type name,
        /// so a subclass must override this to handle tick errors without throwing. IsErrored is
        /// not set here.
        /// </summary>
        protected virtual void OnErrorThrown(Exception ex)
        {
            throw new Exception(GetType().Name, ex);
        }

        /// <summary>
        /// Defaults: a 60-minute timeout that is enabled, and the state flags all false.
        /// </summary>
        private void Initialize()
        {
            TimeOutMinutes = 60;
            IsSkipped = false;
            IsErrored = false;
            IsTimeOutEnabled = true;
            IsTimerRunning = false;
            IsTimedOut = false;
            Tmr = new System.Timers.Timer(((double)Interval));
        }

        /// <summary>
        /// Time since the last StartTimer or ResetTimerStartTime. Before either has run,
        /// TimerStartTime is DateTime.MinValue and this value is very large. Subclasses cannot set
        /// it.
        /// </summary>
        public virtual TimeSpan Elapsed
        {
            get
            {
                return DateTime.Now.Subtract(TimerStartTime);
            }
            protected set
            {
                throw new NotSupportedException();
            }
        }

        private void Tmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_rp)
                return;

            _rp = true;
            IsTimerRunning = true;

            if (IsSkipped || IsStopped)
            {
                Tmr.Stop();
                _rp = false;
                IsTimerRunning = false;
                return;
            }

            try
            {
                TickWrapper();
            }
            catch
            {
                _rp = false;
                throw;
            }

            if (IsTimeOutEnabled && IsErrored == false)
            {
                // With TimeOutMinutes at 60, the first tick that finishes 60 or more minutes after
                // StartTimer stops the timer and marks it as timed out. An errored timer never
                // times out here.
                if (DateTime.Now.Subtract(TimerStartTime).TotalMinutes >= TimeOutMinutes)
                {
                    Tmr.Stop();
                    _rp = false;
                    IsTimerRunning = false;
                    IsTimedOut = true;
                    return;
                }
            }

            // This is not reached if TickWrapper throws through OnErrorThrown; _rp is then cleared
            // before the rethrow so later ticks still run.
            _rp = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AbstractTimer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path detaches, stops and disposes the timer. The finalizer path just
        /// marks the object disposed, and repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                //Free managed resources.
                if (_Tmr != null)
                {
                    _Tmr.Elapsed -= Tmr_Elapsed;
                    _Tmr.Stop();
                    _Tmr.Dispose();
                }
            }

            _Disposed = true;
            return;
        }
    }
}
