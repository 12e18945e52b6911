using System;
using System.Linq;

namespace Belrador.Common.Collections
{
    /// <summary>
    /// Used to monitor a pressure trend to determine if the pressure has stablized.
    ///  This object is a collection of pressures with each pressure being queued into the object. 
    /// Once the queue is full (based on its size value), the oldest value is dequeued as a new value (Newest value at the end of the queue) is added.
    /// </summary>
    public class PressureTracker : FixedConcurrentQueue<double>
    {
        /// <summary>
        /// Creates a pressure tracker that monitors a set number of pressure readings.
        /// </summary>
        /// <param name="size">
        /// The total number of filled indices within the array.
        /// </param>
        public PressureTracker(int size) : base(size)
        {
        }

        /// <summary>
        /// Determines if a pressure measurement is in equilibrium without a need to wait for a prescribed period of time.
        /// </summary>
        /// <param name="variance">
        /// This is the value deviation from the first measurement that is permitted at the stable point.
        /// If this would equal user input, this technique would normally be set very low (.05 - .5%), on a low flow trip.
        /// </param>
        /// <param name="percentage">
        /// The fraction of elements outside the variance (numStable / total number of elements) must fall below this value.
        /// </param>
        /// <returns>
        /// True if the pressure in stable, else false.
        /// </returns>
        /// <remarks>
        /// It is important to note that out of a total array size of (10) being sent, only (9) actually matter (you are testing measurements 2-10 in the array).  
        /// The reason for this is that measurement 1 is always the starting pressure, and will always show a 0 deviation from the start.  
        /// Therefore you need to add 1 to each numbers as it migrates down to use this technique more correctly (numStable + 1 and numTotal + 1).
        /// </remarks>
        public virtual bool IsStable(double  variance, double percentage)
        {
            // With no readings, the pressure is reported as not stable.
            if (!this.Any())
                return false;

            // Element 0 will be the highest Pressure measured at the point the vacuum is removed (pressure initial during a low flow trip).
            var pressureInitial = this.First();

            // How many of the n elements deviate from the starting pressure by more than the variance.
            double numStable = 0;

            // Cycle through the elements and compare each pressure with the starting pressure.
            foreach (var pressure in this)
            {
                // Increment the counter for each value outside the accepted variance.
                if (Math.Abs(pressure - pressureInitial) > variance)
                {
                    // Despite its name, this counts readings outside the variance.
                    numStable++;
                }
            }

            // If the fraction of values outside the variance is below the percentage: true, else false.
            if (numStable / Count < percentage)
            {
                // The first reading always counts as inside the variance; with 10 readings and 2
                // outside, 0.2 is compared against the percentage.
                return true;
            }

            return false;
        }

    }
}
