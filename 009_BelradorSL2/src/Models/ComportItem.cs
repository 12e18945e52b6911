/*
 * Records which comport a named device on a given board uses. The properties have no setters, so
 * only the constructor fixes them, and the parameterless constructor leaves a null name and zero
 * numbers.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class ComportItem : IComportItem
    {
        #region Constructor

        public ComportItem() { }
        public ComportItem(string deviceName, byte boardNumber, byte comport)
        {
            DeviceName = deviceName;
            BoardNumber = boardNumber;
            Comport = comport;
        }
        #endregion

        #region Properties

        public string DeviceName { get; }
        public byte BoardNumber { get; }
        public byte Comport { get; }

        #endregion
    }

}
