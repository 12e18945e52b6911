/*
 * Root record of one run: the sample, its volumes, tray position, method and instrument identity,
 * and the start and injection times. Every per-step table points back here through HeaderId, and
 * RunTypeId picks the RunType lookup row.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    using System.Collections.Generic;
    
    public partial class Header
    {
        /// <summary>
        /// Each child collection starts as an empty HashSet, so a new Header can collect its rows
        /// before being added to the context without null checks.
        /// </summary>
        public Header()
        {
            this.AS7650 = new HashSet<AS7650>();
            this.ASRotaries = new HashSet<ASRotary>();
            this.Events = new HashSet<Event>();
            this.Flows = new HashSet<Flow>();
            this.Methods = new HashSet<Method>();
            this.OtherDataPoints = new HashSet<OtherDataPoint>();
            this.RotaryValvePositions = new HashSet<RotaryValvePosition>();
            this.ZoneTemperatures = new HashSet<ZoneTemperature>();
        }
    
        public long HeaderId { get; set; }
        public string UniqueGuid { get; set; }
        /// <summary>
        /// The view model compares this against run type enumeration values to choose which method
        /// and QAQC report to build.
        /// </summary>
        public long RunTypeId { get; set; }
        public string SequenceID { get; set; }
        public string SampleName { get; set; }
        public string Tray { get; set; }
        public string Position { get; set; }
        public double InternalStandardVolume { get; set; }
        public double CalibrationStandardVolume { get; set; }
        public double SampleVolume { get; set; }
        public System.DateTime StartTime { get; set; }
        /// <summary>
        /// Nullable, unlike StartTime, so a header may hold no injection time.
        /// </summary>
        public Nullable<System.DateTime> InjectTime { get; set; }
        public string MethodName { get; set; }
        public string SoftwareVersion { get; set; }
        public string SystemID { get; set; }
        public string Inlet { get; set; }
        public string AutoSampler { get; set; }
        public string AutoSamplerPosition { get; set; }
        public string SerialNumber { get; set; }
    
        public virtual ICollection<AS7650> AS7650 { get; set; }
        public virtual ICollection<ASRotary> ASRotaries { get; set; }
        public virtual ICollection<Event> Events { get; set; }
        public virtual ICollection<Flow> Flows { get; set; }
        public virtual RunType RunType { get; set; }
        public virtual ICollection<Method> Methods { get; set; }
        public virtual ICollection<OtherDataPoint> OtherDataPoints { get; set; }
        public virtual ICollection<RotaryValvePosition> RotaryValvePositions { get; set; }
        public virtual ICollection<ZoneTemperature> ZoneTemperatures { get; set; }
    }
}
