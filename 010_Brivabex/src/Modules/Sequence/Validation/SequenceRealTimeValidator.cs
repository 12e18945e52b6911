/*
 * Keeps one daily schedule of real times for sequence items, holding at most one time per hour of
 * the day and only times at least 60 minutes apart. ValidateRealTime works under _Lock and, before
 * anything else, records which held time the changed item used to have. It then frees held times
 * that no item still carries, and finally either records the item's new time or rewrites the
 * item's RealTime. Only the time of day is compared; the date is ignored. The 24-slot table is the
 * only state, and it persists across calls on the same instance.
 */
using Prism.Mvvm;
using System;
using System.Linq;
using System.Collections.Generic;
using Brivabex.Modules.Sequence.Models;

namespace Brivabex.Modules.Sequence.Validation
{
    sealed class SequenceRealTimeValidator : BindableBase
    {
        public SequenceRealTimeValidator()
        {

        }

        internal void ValidateRealTime(SequenceItem itemChanged, IEnumerable<SequenceItem> allItems)
        {
            lock (_Lock)
            {
                // When the item's time is cleared, the only work left is to free whichever held
                // time no item now carries.
                if (!itemChanged.RealTime.HasValue)
                    UpdateTimeRemoved(allItems);
                else
                {
                    // This must run before UpdateTimeRemoved, while the table still holds the
                    // item's previous time, so that the previous time can be restored if the new
                    // one is rejected.
                    TimeSpan? lastUnusedTime = GetLastUnusedTime(allItems);
                    UpdateTimeRemoved(allItems);
                    UpdateTimeAdded(itemChanged, lastUnusedTime);
                }
            }
        }
        internal bool GetIsTimeAvailable(TimeSpan time)
        {
            // Each hour may hold only one time, so a time of 10:45 is refused whenever 10:00–10:59
            // already holds one.
            int hourToCheck = time.Hours;
            if (_TimesUsedByHour[hourToCheck].HasValue)
                return false;//already have a value for this hour

            int intHourBefore = hourToCheck - 1;
            // The neighbouring hours wrap around, so hour 0 checks hour 23 and hour 23 checks hour
            // 0.
            if (intHourBefore < 0)
                intHourBefore = 23;
            int intHourAfter = hourToCheck + 1;
            if (intHourAfter > 23)
                intHourAfter = 0;

            TimeSpan? hourBefore = _TimesUsedByHour[intHourBefore];
            TimeSpan? hourAfter = _TimesUsedByHour[intHourAfter];

            double? minutesTimeAwayFromBeforeHour = null;
            if (hourBefore.HasValue)
            {
                // Distance is wrapped across midnight: 23:50 against 00:10 measures 20 minutes.
                if (time > hourBefore.Value)
                    minutesTimeAwayFromBeforeHour = (time - hourBefore.Value).TotalMinutes;
                else
                    minutesTimeAwayFromBeforeHour = (hourBefore.Value - time).TotalMinutes;
                if (minutesTimeAwayFromBeforeHour > 720)
                    minutesTimeAwayFromBeforeHour = 1440 - minutesTimeAwayFromBeforeHour;
            }
            // For example, if 10:30 is held, 11:15 is 45 minutes away and refused, while 11:45 is
            // 75 minutes away and passes this check. Only adjacent hours can hold a time less than
            // 60 minutes away.
            if (minutesTimeAwayFromBeforeHour.HasValue && minutesTimeAwayFromBeforeHour < 60) //if any other time is already within 60 minutes
                return false;

            double? minutesTimeAwayFromAfterHour = null;
            if (hourAfter.HasValue)
            {
                if (time > hourAfter.Value)
                    minutesTimeAwayFromAfterHour = (time - hourAfter.Value).TotalMinutes;
                else
                    minutesTimeAwayFromAfterHour = (hourAfter.Value - time).TotalMinutes;
                if (minutesTimeAwayFromAfterHour > 720)
                    minutesTimeAwayFromAfterHour = 1440 - minutesTimeAwayFromAfterHour;
            }
            if (minutesTimeAwayFromAfterHour.HasValue && minutesTimeAwayFromAfterHour < 60) //if any other time is already within 60 minutes
                return false;



            return true;
        }

        private void RemoveTime(TimeSpan time)
        {
            int hourToCheck = time.Hours;
            // The hour slot is cleared no matter which time it holds.
            if (_TimesUsedByHour.ContainsKey(hourToCheck))
                _TimesUsedByHour[hourToCheck] = null;
        }

        private void AddTime(TimeSpan time)
        {
            int hourToCheck = time.Hours;
            // Keys 0–23 cover every TimeOfDay.Hours value, so a time passed here always lands in
            // its hour slot, replacing anything already stored there.
            if (_TimesUsedByHour.ContainsKey(hourToCheck))
                _TimesUsedByHour[hourToCheck] = time;
        }

        private void UpdateTimeRemoved(IEnumerable<SequenceItem> allItems)
        {
            // Times held in the table but no longer on any item are freed. If no item has a time
            // at all, every held time is freed.
            List<TimeSpan> hoursWithRealTimes = _TimesUsedByHour.Values.Where(q => q.HasValue).Select(q => q.Value).ToList();
            if (hoursWithRealTimes == null || !hoursWithRealTimes.Any())
                return; //no hours to update anything

            try
            {
                List<TimeSpan> allItemTimes = allItems.Where(q => q.RealTime.HasValue).Select(q => q.RealTime.Value.TimeOfDay).ToList();
                // Exact TimeSpan equality is used, so a held time is kept only if some item
                // carries the identical time of day.
                if (!allItemTimes.Any())
                    hoursWithRealTimes.ForEach(RemoveTime);
                if (allItemTimes.Any())
                {
                    IEnumerable<TimeSpan> timesFromHoursNoLongerUsed = hoursWithRealTimes.Except(allItemTimes);
                    foreach (TimeSpan unUsedTime in timesFromHoursNoLongerUsed)
                        RemoveTime(unUsedTime);
                }
            }
            catch
            {

            }
        }

        private TimeSpan? GetLastUnusedTime(IEnumerable<SequenceItem> allItems)
        {
            // Returns a held time only when exactly one held time is carried by no item; this is
            // taken to be the changed item's former time. Zero or several such times give null.
            List<TimeSpan> timesUsed = _TimesUsedByHour.Values.Where(q => q.HasValue).Select(q => q.Value).ToList();
            if (timesUsed == null || !timesUsed.Any())
                return null;

            try
            {
                List<TimeSpan> allItemTimes = allItems.Where(q => q.RealTime.HasValue).Select(q => q.RealTime.Value.TimeOfDay).ToList();
                if (allItemTimes.Any())
                {
                    IEnumerable<TimeSpan> timesFromHoursThatWereUsed = timesUsed.Except(allItemTimes);
                    if (timesFromHoursThatWereUsed.Count() == 1)
                        return timesFromHoursThatWereUsed.First();
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        private void UpdateTimeAdded(SequenceItem itemChanged, TimeSpan? lastTimeUsed)
        {
            // The new time is recorded only if its hour is free and no neighbouring time lies
            // within 60 minutes.
            if (GetIsTimeAvailable(itemChanged.RealTime.Value.TimeOfDay))
                AddTime(itemChanged.RealTime.Value.TimeOfDay);
            else
                if (lastTimeUsed.HasValue)
            {
                var today = DateTime.Now;
                // The item is moved back to its previous time of day, dated today, with sub-second
                // parts dropped.
                itemChanged.RealTime = new DateTime(today.Year, today.Month, today.Day, lastTimeUsed.Value.Hours, lastTimeUsed.Value.Minutes, lastTimeUsed.Value.Seconds);
            }
            else
                itemChanged.RealTime = null;//nothing available, get rid of it
        }

        /// <summary>
        /// Dictionary with a key being 0-23 and the TimeSpan having a real time (between 0-23.99 hours) if its taken then the hour has been used by an already scheduled sample.
        /// </summary>
        Dictionary<int, TimeSpan?> _TimesUsedByHour = new Dictionary<int, TimeSpan?>()
        {
            {0, null},
            {1, null},
            {2, null},
            {3, null},
            {4, null},
            {5, null},
            {6, null},
            {7, null},
            {8, null},
            {9, null},
            {10, null},
            {11, null},
            {12, null},
            {13, null},
            {14, null},
            {15, null},
            {16, null},
            {17, null},
            {18, null},
            {19, null},
            {20, null},
            {21, null},
            {22, null},
            {23, null},
        };
        /// <summary>
        /// Guards the table while ValidateRealTime runs; GetIsTimeAvailable, which is internal,
        /// reads the table without taking this lock.
        /// </summary>
        object _Lock = new object();
    }
}
