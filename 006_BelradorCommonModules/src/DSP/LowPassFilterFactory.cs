using System;
using System.Diagnostics;

namespace Belrador.Common.Modules.DSP
{
    /// <summary>
    /// Builds LowpassFilter instances whose sample rate is counted in samples per hour rather than
    /// per second.
    /// </summary>
    public static class LowPassFilterFactory
    {
        private const double DEFAULT_FREQUENCY_PERCENT = 0.05;
        private const double MAX_FREQUENCY_PERCENT = 0.49;
        private const int PARTIAL_SEED_COUNT = 5;
        private const int RATE_PER_HOUR_SECS = 3600;
        private const int SEED_MATCH_COUNT = 20;

        /// <summary>
        /// Create a new <see cref="LowpassFilter"/> with an unseeded buffer
        /// </summary>
        /// <param name="sampleIntervalSecs">Interval in seconds between samples</param>
        /// <param name="frequencyPercent">The low pass filtering frequency expressed as a percentage of the sampling frequency</param>
        public static LowpassFilter CreateLowPassFilter(double sampleIntervalSecs, double frequencyPercent = DEFAULT_FREQUENCY_PERCENT)
        {
            return BuildLowpassFilter(sampleIntervalSecs, frequencyPercent);
        }

        /// <summary>
        /// Create a new <see cref="LowpassFilter"/> with a partially seeded buffer
        /// by processing the seed value <see cref="PARTIAL_SEED_COUNT"/> times
        /// </summary>
        /// <param name="sampleIntervalSecs">Interval in seconds between samples</param>
        /// <param name="seedFlowRate">The seeding value passed to the LowPass filter process LowPass filter algorithm.</param>
        /// <param name="frequencyPercent">The low pass filtering frequency expressed as a percentage of the sampling frequency</param>
        public static LowpassFilter CreatePartiallySeededLowPassFilter(double sampleIntervalSecs, double seedFlowRate, double frequencyPercent = DEFAULT_FREQUENCY_PERCENT)
        {
            LowpassFilter newFilter = BuildLowpassFilter(sampleIntervalSecs, frequencyPercent);

            PartiallySeedLowPassFilter(newFilter, seedFlowRate);

            return newFilter;           
        }

        /// <summary>
        /// Create a new <see cref="LowpassFilter"/> seeded by processing the <paramref name="seedFlowRate"/>
        /// value until the filter has returned it <see cref="SEED_MATCH_COUNT"/> times.
        /// </summary>
        /// <param name="sampleIntervalSecs">Interval in seconds between samples</param>
        /// <param name="seedFlowRate">The seeding value passed to the LowPass filter process LowPass filter algorithm.</param>
        /// <param name="frequencyPercent">The low pass filtering frequency expressed as a percentage of the sampling frequency</param>
        public static LowpassFilter CreateSeededLowPassFilter(double sampleIntervalSecs, double seedFlowRate, double frequencyPercent = DEFAULT_FREQUENCY_PERCENT)
        {
            LowpassFilter newFilter = BuildLowpassFilter(sampleIntervalSecs, frequencyPercent);

            SeedLowPassFilter(newFilter, seedFlowRate);
            
            return newFilter;
        }

        private static LowpassFilter BuildLowpassFilter(double sampleIntervalSecs, double frequencyPercent)
        {
            int sampleRate = GetSampleRate(sampleIntervalSecs);

            double frequency = GetFrequency(sampleRate, frequencyPercent);

            Debug.WriteLine($"Sample Rate (samples per hour): {sampleRate.ToString()} - Frequency: {frequency.ToString()}");

            return new LowpassFilter(sampleRate, frequency);
        }

        /// <summary>
        /// Cutoff is the given share of the sample rate, capped just below half of it, where the
        /// filter's pre-warped tangent reaches its pole. For example, 60 samples/hour at 0.05
        /// gives 3.0. At 0.8 it would give 48, which is capped to 29.4.
        /// </summary>
        private static double GetFrequency(int sampleRate, double frequencyPercent)
        {
            double result = sampleRate * frequencyPercent;

            double maxPossible = sampleRate * MAX_FREQUENCY_PERCENT;

            if (result > maxPossible) return maxPossible;

            return result;
        }

        /// <summary>
        /// A non-positive interval, or one longer than an hour, falls back to 1 sample per hour.
        /// This also avoids dividing by zero. Otherwise the rate is 3600 / interval, rounded to the
        /// nearest integer: a 7 s interval gives 514.28, which becomes 514.
        /// </summary>
        private static int GetSampleRate(double sampleIntervalSecs)
        {
            int secsPerHour = RATE_PER_HOUR_SECS;

            if (sampleIntervalSecs > secsPerHour) return 1;
            if (sampleIntervalSecs <= 0.0) return 1;

            double ratePerHour = secsPerHour / sampleIntervalSecs;

            return Convert.ToInt32(ratePerHour);
        }

        private static void PartiallySeedLowPassFilter(LowpassFilter lowPassFilter, double seedFlowRate)
        {
            // A zero or negative seed leaves the filter unseeded.
            if (seedFlowRate <= 0) return;

            // The filter works in single precision, so the seed is narrowed once and the same
            // float is fed in every time.
            float seedValue = Convert.ToSingle(seedFlowRate);

            for (int i = 0; i < PARTIAL_SEED_COUNT; i++)
            {
                lowPassFilter.Process(seedValue);
            }
        }

        private static void SeedLowPassFilter(LowpassFilter lowPassFilter, double seedFlowRate)
        {
            // A zero or negative seed leaves the filter unseeded, as in the partial variant.
            if (seedFlowRate <= 0) return;

            float seedValue = Convert.ToSingle(seedFlowRate);

            float processResult = -1.0f;
            float previousResult = float.NaN;
            int resultCount = 0;

            int processCount = 0;

            // Matches are counted in total, not consecutively, and need exact float equality with
            // the seed. The number of Process calls therefore depends on the filter and is not
            // fixed.
            while (resultCount < SEED_MATCH_COUNT)
            {
                processCount++;
                processResult = lowPassFilter.Process(seedValue);

                if (processResult == seedValue) resultCount++;
                else if (processResult == previousResult || float.IsNaN(processResult) || float.IsInfinity(processResult)) break;

                previousResult = processResult;
            }

        }
    }
}
