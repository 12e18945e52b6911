/*
 * Supplies report rows: the items of a LeakCheckModel that have a nonzero Elapsed, in collection
 * order. It returns an empty list when no model is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Brivabex.Modules.LeakCheck.Models
{
    [DataObject(true)]
    class LeakCheckObjectDataSource
    {
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<LeakCheckItem> GetData(LeakCheckModel obj)
        {
            List<LeakCheckItem> returnList = new List<LeakCheckItem>();
            if (obj == null) return returnList;

            foreach (var item in obj.Collection)
            {
                // Items missing either time, or whose run took under one second (Elapsed truncates
                // to whole seconds), have zero Elapsed and are skipped.
                if (item.Elapsed > TimeSpan.Zero)
                    returnList.Add(item);
            }
            return returnList;
        }
    }
}
