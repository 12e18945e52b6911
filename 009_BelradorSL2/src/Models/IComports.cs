/*
 * COM port table: entries can be looked up by board number or by device name, or listed in full as
 * ComportItem entries.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Models
{
    public interface IComports
    {
        ComportItem GetComportItem(byte boardNumber);
        ComportItem GetComportItem(string deviceName);
        List<ComportItem> GetComportItems();
    }
}
