/*
 * Keeps a list of ComportItem entries and finds one by device name or by board number. Both
 * constructors and GetComportItems copy the list, so later changes to either list do not reach the
 * other; the items themselves are shared.
 */
using Belrador.SL2.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models
{
    public class Comports : IComports
    {
        #region Fields

        private readonly List<ComportItem> _ComportItems;
        #endregion

        #region Constructor

        public Comports()
        {
            _ComportItems = new List<ComportItem>();
        }

        public Comports(List<ComportItem> collection)
        {
            _ComportItems = new List<ComportItem>(collection);
        }
        #endregion

        #region Public Methods

        public List<ComportItem> GetComportItems()
        {
            return new List<ComportItem>(_ComportItems);
        }

        /// <summary>
        /// There is no null or duplicate check. When two items share a name or board, the lookups
        /// return the one added first, and they return null when nothing matches.
        /// </summary>
        public void AddComportItem(ComportItem item)
        {
            _ComportItems.Add(item);
        }

        public ComportItem GetComportItem(string deviceName)
        {
            if (_ComportItems.Any(q => q.DeviceName == deviceName))
                return _ComportItems.FirstOrDefault(q => q.DeviceName == deviceName);
            else
                return null;

        }

        public ComportItem GetComportItem(byte boardNumber)
        {
            if (_ComportItems.Any(q => q.BoardNumber == boardNumber))
                return _ComportItems.FirstOrDefault(q => q.BoardNumber == boardNumber);
            else
                return null;
        }


        #endregion
    }
}
