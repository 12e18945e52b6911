/*
 * Supplies lists of SequenceItem for designer data binding through two Select methods.
 * GetSequenceData returns a model's items minus archived ones and falls back to GetData, which
 * builds two fixed items, when no model is passed. Dispose holds no resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;

namespace Brivabex.Modules.Sequence.Models
{
    [DataObject(true)]
    public class SequenceObjectDataSource : IDisposable
    {
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<SequenceItem> GetData()
        {
            var result = new List<SequenceItem>();

            result.Add(
                new SequenceItem
                {
                    ID = "1",
                    Name = "1",
                });

            result.Add(
                new SequenceItem
                {
                    ID = "2",
                    Name = "2",
                });

            return result;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<SequenceItem> GetSequenceData(SequenceModel obj)
        {
            if (obj == null)
            {
                // A null model yields GetData's two fixed items, not an empty list.
                return GetData();
            }
            else
            {
                // Keeps every item whose status is not Archived, in collection order.
                var result = obj.Collection.Where(t => t.Status != SequenceStatus.Archived).ToList();
                return result;


            }


        }
        public void Dispose()
        {

        }
    }
}
