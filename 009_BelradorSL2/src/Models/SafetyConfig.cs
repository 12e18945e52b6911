/*
 * Holds the temperature limits, fault counts and logging options as properties that the
 * constructors fill and the Set methods change one at a time. Three constructors exist: one takes
 * only the enable flag, one turns a time limit into a fault count, and one takes every value
 * directly. LogDirectory and the two verbose flags have no Set method, so they keep their
 * constructor values.
 */
using Belrador.SL2.Interfaces;
using System;

namespace Belrador.SL2.Models
{
    public class SafetyConfig : ISafetyConfig
    {
        /// <summary>
        /// This is the lowest fault count that ConvertTimeSpanIntoFailCount returns.
        /// </summary>
        private const int    DEFAULT_MAX_RISE_RATE_FAIL_COUNT = 40;
        /// <summary>
        /// The divisor, in milliseconds, that turns a time limit into a fault count.
        /// </summary>
        private const double UNICARD_COMM_CYCLE = 400;

        /// <summary>
        /// Only the enable flag and the log directory are set here; every numeric limit stays 0
        /// until a Set method changes it, and both verbose flags stay false.
        /// </summary>
        public SafetyConfig(bool isSafetyEnabled)
        {
            IsSafetyEnabled = isSafetyEnabled;

            LogDirectory = @"C:\SmartLabs\Data\ErrorLogs\";
        }
        /// <summary>
        /// Parameter names differ from the properties they fill. setDifferentialMinimumValue goes
        /// to MinRiseRate, setDifferentialSampleRate to MaxFaultCount, setDifferentialMinimumSlope
        /// to MaxRiseRateDelta and SafetyLogThrottleSeconds to MinMonitoringThreshold, and
        /// SafetyTimeLimit is converted into MaxRiseRateFaultCount.
        /// </summary>
        public SafetyConfig(bool SetSafetiesEnabled, double newLow, double newHigh, TimeSpan SafetyTimeLimit, double setDifferentialMinimumValue = 2.0, int setDifferentialSampleRate = 5, double setDifferentialMinimumSlope = 3.75,
            bool IsVerboseDebugOutput = false, bool IsLogTemperatureSafeties = true, string SafetyLoggingLocation = @"C:\SmartLabs\Data\ErrorLogs\", byte SafetyLogThrottleSeconds=30)
        {
            IsSafetyEnabled = SetSafetiesEnabled;
            MinTemperature = newLow;
            MaxTemperature = newHigh;
            MinRiseRate = setDifferentialMinimumValue;
            MaxFaultCount = setDifferentialSampleRate;
            MaxRiseRateDelta = setDifferentialMinimumSlope;

            MaxRiseRateFaultCount = ConvertTimeSpanIntoFailCount(SafetyTimeLimit, DEFAULT_MAX_RISE_RATE_FAIL_COUNT);

            VerboseDebugOutput = IsVerboseDebugOutput;
            VerboseLogging = IsLogTemperatureSafeties;

            LogDirectory = SafetyLoggingLocation;

            MinMonitoringThreshold = SafetyLogThrottleSeconds;
        }
        /// <summary>
        /// Every value is stored as given, so MaxRiseRateFaultCount is not raised to the floor of
        /// 40 that the time-based constructor applies.
        /// </summary>
        public SafetyConfig(bool isSafetyEnabled, double minTemperature, double maxTemperature, double minRiseRate = 2.0, int maxFaultCount = 5, int maxRiseRateFaultCount = 40, double maxRiseRateDelta = 3.75,
            bool verboseDebugOutput = false, bool verboseLogging = true, string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\", byte minMonitoringThreshold = 0)
        {
            IsSafetyEnabled = isSafetyEnabled;
            MinTemperature = minTemperature;
            MaxTemperature = maxTemperature;
            MinRiseRate = minRiseRate;
            MaxFaultCount = maxFaultCount;
            MaxRiseRateDelta = maxRiseRateDelta;
            MaxRiseRateFaultCount = maxRiseRateFaultCount;

            VerboseDebugOutput = verboseDebugOutput;
            VerboseLogging = verboseLogging;

            LogDirectory = logDirectory;

            MinMonitoringThreshold = minMonitoringThreshold;
        }

        public bool IsSafetyEnabled { get; private set; }

        public string LogDirectory { get; }

        public int MaxFaultCount { get; private set; }

        public double MaxRiseRateDelta { get; private set; }

        public int MaxRiseRateFaultCount { get; private set; }

        public double MaxTemperature { get; private set; }

        public byte MinMonitoringThreshold { get; private set; }

        public double MinRiseRate { get; private set; }

        public double MinTemperature { get; private set; }

        public bool VerboseDebugOutput { get; private set; }

        public bool VerboseLogging { get; private set; }

        public void SetIsSafetyEnabled(bool value)
        {
            IsSafetyEnabled = value;
        }

        public void SetMaxFaultCount(int value)
        {
            MaxFaultCount = value;
        }

        /// <summary>
        /// Sets MaxRiseRateDelta.
        /// </summary>
        public void SetMaxReadingDelta(double value)
        {
            MaxRiseRateDelta = value;
        }

        public void SetMaxRiseRateFaultCount(int value)
        {
            MaxRiseRateFaultCount = value;
        }

        public void SetMaxTemperature(double value)
        {
            MaxTemperature = value;
        }

        public void SetMinMonitoringThreshold(byte value)
        {
            MinMonitoringThreshold = value;
        }

        public void SetMinRiseRate(double value)
        {
            MinRiseRate = value;
        }

        public void SetMinTemperature(double value)
        {
            MinTemperature = value;
        }

        /// <summary>
        /// Divides the milliseconds by 400; Convert.ToInt32 rounds to the nearest integer, with
        /// ties going to even, and any result below defaultValue is raised to it. Examples: 20 s
        /// gives 50, 10 s gives 25 raised to 40, and 16.2 s gives 40.5, which becomes 40. A span
        /// too large for an int makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        private int ConvertTimeSpanIntoFailCount(TimeSpan timeSpan, int defaultValue)
        {
            double milliseconds = timeSpan.TotalMilliseconds;

            double tmp = (milliseconds / UNICARD_COMM_CYCLE);

            int ret = Convert.ToInt32(tmp);

            if (ret < defaultValue)
                ret = defaultValue;

            return ret;
        }
    }
}
