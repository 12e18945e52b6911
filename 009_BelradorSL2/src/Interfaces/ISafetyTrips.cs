/*
 * A named set of ISafetyTripInfo entries with a flag for whether any entry has tripped. Entries
 * can be listed in full, filtered by board number, or looked up singly by board number and heater
 * name together.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Interfaces
{
    public interface ISafetyTrips
    {
        #region Property Block
        string Name { get; }
        bool IsAnySafetyTripped { get; }
        IEnumerable<ISafetyTripInfo> AllSafetyTripInfo { get; }
        #endregion

        #region Method Block
        IEnumerable<ISafetyTripInfo> GetAllSafetyTripInfoByBoardNumber(byte boardNumber);
        ISafetyTripInfo GetSafetyTripInfoByBoardNumberAndHeaterName(byte boardNumber, string heaterName);
        #endregion
    }
}
