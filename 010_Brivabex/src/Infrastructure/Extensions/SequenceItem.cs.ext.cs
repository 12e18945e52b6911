/*
 * Reads and updates the status of a sequence item as it moves between Blank, Queue and Repeat.
 * Small queries test the status, the method name and whether RealTime has a value. AutoSetStatus
 * picks one of two rule sets by the real-time setting and runs them through the private predicates
 * and the three setters. Every public method treats a null item as false or as no change, so
 * callers need no null checks.
 */
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Modules.Sequence.Models;

namespace Brivabex.Infrastructure.Extensions
{
    public static class SequenceItemExtensions
    {
        #region Public Methods

        /// <summary>
        /// Whitespace-only names count as missing, the same as null or empty; every status change
        /// below needs a valid name except the move back to Blank.
        /// </summary>
        public static bool GetHasValidMethodName(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (string.IsNullOrWhiteSpace(sequenceItem.MethodName))
                return false;
            else
                return true;
        }

        public static bool GetIsBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Blank)
                return true;
            else
                return false;
        }

        public static bool GetIsRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Repeat)
                return true;
            else
                return false;
        }

        public static bool GetIsBlankOrQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Queue || sequenceItem.Status == SequenceStatus.Blank)
                return true;
            else
                return false;
        }

        public static bool GetIsBlankQueuedOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Queue ||
                     sequenceItem.Status == SequenceStatus.Blank ||
                     sequenceItem.Status == SequenceStatus.Repeat)
                return true;
            else
                return false;
        }

        public static bool GetIsQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Queue)
                return true;
            else
                return false;
        }

        public static bool GetIsQueuedOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Queue ||
                     sequenceItem.Status == SequenceStatus.Repeat)
                return true;
            else
                return false;
        }

        public static bool GetIsBlankOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.Status == SequenceStatus.Blank ||
                     sequenceItem.Status == SequenceStatus.Repeat)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only whether RealTime holds a value matters here, not the value itself.
        /// </summary>
        public static bool GetHasRealTime(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.RealTime.HasValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// With real time on, a named item with a RealTime moves from Blank or Queue to Repeat, and
        /// one that loses its RealTime goes from Repeat back to Queue; with it off, only the moves
        /// to Queue and back to Blank apply. At most one status change happens per call.
        /// </summary>
        public static void AutoSetStatus(this SequenceItem sequenceItem, bool isRealTimeEnabled)
        {
            if (isRealTimeEnabled)
                SetStatusForRealTime(sequenceItem);
            else
                SetStatusIfNotRealTime(sequenceItem);
        }

        /// <summary>
        /// The setters write the status without checks; the conditions live in the private
        /// predicates that AutoSetStatus uses.
        /// </summary>
        public static void SetStatusToBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return;

            sequenceItem.Status = SequenceStatus.Blank;
        }

        public static void SetStatusToQueue(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return;

            sequenceItem.Status = SequenceStatus.Queue;
        }

        public static void SetStatusToRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return;

            sequenceItem.Status = SequenceStatus.Repeat;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Needs a valid method name and a true result from IsBlank().
        /// </summary>
        private static bool GetCanBlankItemBeSetToQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.GetHasValidMethodName() && sequenceItem.IsBlank())
                return true;
            else
                return false;
        }

        private static bool GetCanBlankOrRepeatItemBeSetToQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsBlankOrQueued() == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The name check is negated: an item whose method name was cleared drops from Queue or
        /// Repeat back to Blank, while an item already Blank is left alone.
        /// </summary>
        private static bool GetCanQueuedOrRepeatItemBeSetToBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (!sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsQueuedOrRepeat() == true)
                return true;
            else
                return false;
        }

        private static void SetStatusForRealTime(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return;

            // The three branches exclude each other: the first needs Blank or Queue plus a
            // RealTime, the second Repeat without one, and the third no valid name. Example: a
            // named Blank item with a RealTime becomes Repeat; once RealTime is cleared, the next
            // call turns it into Queue; clearing its name then makes it Blank. A Repeat item that
            // keeps its RealTime, or a Queue item without one, stays as it is.
            if (sequenceItem.GetHasRealTimeAndCanBeSetToRepeat())
                sequenceItem.SetStatusToRepeat();
            else if (sequenceItem.GetCanRealTimeBeSetToQueuedFromRepeat())
                sequenceItem.SetStatusToQueue();
            else if (sequenceItem.GetCanQueuedOrRepeatItemBeSetToBlank())
                sequenceItem.SetStatusToBlank();
        }

        /// <summary>
        /// Queue items count here too, so a queued item that gains a RealTime is promoted to
        /// Repeat.
        /// </summary>
        private static bool GetHasRealTimeAndCanBeSetToRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsBlankOrQueued() == true && sequenceItem.GetHasRealTime() == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only a Repeat item whose RealTime was cleared qualifies, and it still needs its method
        /// name.
        /// </summary>
        private static bool GetCanRealTimeBeSetToQueuedFromRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return false;
            else if (sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsRepeat() == true && sequenceItem.GetHasRealTime() == false)
                return true;
            else
                return false;
        }

        private static void SetStatusIfNotRealTime(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null)
                return;

            // Here only a missing name can send a Queue or Repeat item to Blank; the move to Queue
            // depends on the IsBlank() check above.
            if (sequenceItem.GetCanBlankItemBeSetToQueued())
                sequenceItem.SetStatusToQueue();
            else if (sequenceItem.GetCanQueuedOrRepeatItemBeSetToBlank())
                sequenceItem.SetStatusToBlank();
        }

        #endregion Private Methods
    }
}
