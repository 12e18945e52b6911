/*
 * Serializable container for the calibration items of all components.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Models.Serializable
{
    /// <summary>
    /// The list is created in the constructor and never replaced.
    /// </summary>
    public class CalibrationCollections
    {
        public CalibrationCollections()
        {
            CalibrationItems = new List<CalibrationItem>();
        }

        public List<CalibrationItem> CalibrationItems { get; private set; }
    }
}
