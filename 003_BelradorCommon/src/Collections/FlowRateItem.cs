/*
 * Immutable reading that pairs a double with the local clock time at its construction.
 */
using System;

namespace Belrador.Common.Collections
{
    public class FlowRateItem
    {
        public FlowRateItem(Double value)
        {
            Value = value;
            DT = DateTime.Now;
        }

        public DateTime DT { get; private set; }

        public Double Value { get; private set; }
    }
}
