/*
 * Timed step of a run, tied to its Header by HeaderId, with a required duration, optional start
 * and end times and an error text.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class Event
    {
        public long HeaderId { get; set; }
        public long EventId { get; set; }
        public string Step { get; set; }
        public long DurationInSeconds { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public string Error { get; set; }
    
        public virtual Header Header { get; set; }
    }
}
