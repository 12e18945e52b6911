/*
 * Samples CPU and available memory on a thread-pool timer and appends one formatted line to a log
 * file for each tick. StartLogging must be called before anything is written. Dispose stops the
 * timer and releases the counters.
 */
using System;
using System.Threading;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    public sealed class PerformanceLogger : IDisposable
    {
        private PerformanceMonitor _PerformanceMonitor = new PerformanceMonitor();
        private PerformanceLogHelper _PerformanceLogHelper;
        private Timer _PerformanceMonitorTmr;
        private bool _Working;
        private bool _Disposed;

        public PerformanceLogger(string logPath)
        {
            _PerformanceLogHelper = new PerformanceLogHelper(logPath);
        }

        public void StartLogging(int dueTimeMS, int intervalMS)
        {
            // The first sample comes after dueTimeMS and then repeats every intervalMS. Before
            // this call, no timer exists.
            _PerformanceMonitorTmr = new Timer(PerformanceMonitoringCallBack, new AutoResetEvent(false), dueTimeMS, intervalMS);
        }

        private void PerformanceMonitoringCallBack(object state)
        {
            // Skips a tick while the previous callback is still sampling or writing, so slow disk
            // writes don't pile up.
            if (_Working)
                return;
            _Working = true;

            // Produces lines like "<local time> - CPU%: 12.3% | Memory Available: 2048 MB". A
            // failed counter read shows as -99.
            string strOutput = string.Format("{0} - CPU%: {1:N1}% | Memory Available: {2} MB",
                DateTime.Now.ToString(),
                _PerformanceMonitor.GetTotalPercentProcessorTime(),
                _PerformanceMonitor.GetAvailableMemoryMBytes());

            _PerformanceLogHelper.PrintOutToLog(strOutput);

            _Working = false;
        }

        #region - Dispose -
        ~PerformanceLogger() => Dispose(false);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed resources are released only on an explicit Dispose. The finalizer path just
        /// marks the object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                this._PerformanceMonitor.Dispose();
                this._PerformanceMonitorTmr?.Dispose();
            }

            _Disposed = true;
        }
        #endregion - Dispose -
    }
}
