/*
 * Safety limits: an enable flag, minimum and maximum temperatures, rise-rate limits, fault counts,
 * a log directory and verbosity flags. LogDirectory and the two verbose flags have no setters in
 * this interface.
 */
namespace Belrador.SL2.Models
{
    public interface ISafetyConfig
    {
        bool IsSafetyEnabled { get; }
        double MaxTemperature { get; }
        double MinRiseRate { get; }
        double MinTemperature { get; }
        string LogDirectory { get; }
        double MaxRiseRateDelta { get; }
        int MaxRiseRateFaultCount { get; }
        bool VerboseDebugOutput { get; }
        bool VerboseLogging { get; }

        #region Method Block
        void SetIsSafetyEnabled(bool value);
        void SetMaxTemperature(double value);
        void SetMaxRiseRateFaultCount(int value);
        void SetMaxReadingDelta(double value);
        void SetMinRiseRate(double value);
        void SetMinTemperature(double value);
        /// <summary>
        /// MaxFaultCount is a getter declared among the methods and paired with SetMaxFaultCount;
        /// it is separate from MaxRiseRateFaultCount.
        /// </summary>
        int MaxFaultCount { get; }
        void SetMaxFaultCount(int value);
        #endregion
    }
}
