/*
 * Wraps two Windows performance counters, total processor time and available memory, and returns
 * their current readings. A counter read that throws becomes a -99 sentinel, so callers never see
 * an exception. Dispose releases both counters.
 */
using System;
using System.Diagnostics;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    public class PerformanceMonitor : IDisposable
    {
        #region - Dispose -

        private bool _Disposed;

        ~PerformanceMonitor() => Dispose(false);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                this._CPUCounter.Dispose();
                this._MemCounter.Dispose();
            }

            _Disposed = true;
        }
        #endregion - Dispose -

        /// <summary>
        /// Created in field initializers, so the counters exist as soon as the monitor is
        /// constructed.
        /// </summary>
        PerformanceCounter _CPUCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
        PerformanceCounter _MemCounter = new PerformanceCounter("Memory", "Available MBytes");

        public float GetAvailableMemoryMBytes()
        {
            float availableMem;

            try
            {
                // Available memory is an instantaneous counter, so a single read gives the current
                // value in megabytes.
                availableMem = _MemCounter.NextValue();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
                // Minus 99 marks a failed read. It can't be a real memory figure, so a log shows
                // it plainly.
                availableMem = -99;
            }

            return availableMem;
        }
        public float GetTotalPercentProcessorTime()
        {
            float totalPctCpuUsage;

            try
            {
                // Processor time is a rate counter that needs two samples. The first read after
                // construction returns 0, and later reads cover the time since the previous call.
                totalPctCpuUsage = _CPUCounter.NextValue();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
                // Same sentinel as the memory reading, so a logged CPU value of -99.0% means the
                // read failed.
                totalPctCpuUsage = -99;
            }

            return totalPctCpuUsage;
        }
    }
}
