/*
 * A sequence list that exposes its items, a run-in-progress flag, and lookups for items still
 * queued or set to repeat.
 */
namespace Belrador.Common.Modules.Sequence.ViewModels
{
    using System.Collections.Generic;

    public interface ISequenceViewModel<TItem>
    {
        IEnumerable<TItem> Collection { get; }

        TItem GetFirstQueuedOrRepeatItem();

        bool GetHasQueuedOrRepeatItems();

        bool IsRunInProgress { get; set; }
    }
}
