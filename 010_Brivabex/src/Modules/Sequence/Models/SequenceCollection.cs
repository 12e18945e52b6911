/*
 * A serializable collection of sequence items that can be filled with a run of default blank
 * entries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Enums;
using Belrador.IMS;
using Belrador.Common.Modules.Sequence.Enums;

namespace Brivabex.Modules.Sequence.Models
{
    /// <summary>
    /// Represents a Sequence Collection
    /// </summary>
    [Serializable]
    public class SequenceCollection : CollectionBase<SequenceItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceCollection"/> class.
        /// </summary>
        public SequenceCollection()
        {
        }

        /// <summary>
        /// Appends amountToAdd new items named "1" through amountToAdd; zero or a negative count
        /// adds nothing. Names restart at "1" on each call, so two calls give duplicate names.
        /// </summary>
        public void AddSingleCanItems(int amountToAdd)
        {
            for (int i = 0; i < amountToAdd; i++)
            {
                // Each new item is blank, on tray S, with no method and no internal standard
                // volume.
                SequenceItem item = new SequenceItem
                {
                    Name = (i + 1).ToString(),
                    Status = SequenceStatus.Blank,
                    Tray = TrayTypes.S,
                    MethodName = "",
                    IntStdVolume = 0
                };
                this.Add(item);
            }
        }
    }
}
