/*
 * One row per step of a run, read and written through the context's AS7650 set, recording each
 * heated zone and the X, Y and Z axes as a reading beside its setpoint, plus trays A and B.
 * HeaderId ties the row to its Header, and the nullable columns let a step leave any reading
 * empty.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class AS7650
    {
        public long HeaderId { get; set; }
        /// <summary>
        /// Entity Framework takes this as the key because it is the class name followed by Id.
        /// </summary>
        public long AS7650Id { get; set; }
        public string Step { get; set; }
        public string Inlet { get; set; }
        public string Position { get; set; }
        public Nullable<int> Gripper { get; set; }
        public Nullable<int> GripperSetpoint { get; set; }
        public Nullable<int> TransferLine { get; set; }
        public Nullable<int> TransferLineSetpoint { get; set; }
        public Nullable<int> Oven { get; set; }
        public Nullable<int> OvenSetpoint { get; set; }
        public Nullable<int> Aux1 { get; set; }
        public Nullable<int> Aux1Setpoint { get; set; }
        public Nullable<int> LoopValve { get; set; }
        public Nullable<int> LoopValveSetpoint { get; set; }
        public Nullable<int> JunctionBlock { get; set; }
        public Nullable<int> JunctionBlockSetpoint { get; set; }
        public Nullable<int> TransferLine2 { get; set; }
        public Nullable<int> TransferLine2Setpoint { get; set; }
        public Nullable<int> Aux2 { get; set; }
        public Nullable<int> Aux2Setpoint { get; set; }
        public Nullable<int> XSetpoint { get; set; }
        public Nullable<int> YSetpoint { get; set; }
        public Nullable<int> ZSetpoint { get; set; }
        public Nullable<int> X { get; set; }
        public Nullable<int> Y { get; set; }
        public Nullable<int> Z { get; set; }
        public Nullable<int> TrayA { get; set; }
        public Nullable<int> TrayB { get; set; }
    
        /// <summary>
        /// Virtual, so a proxy can load the owning Header on first access; HeaderId is its foreign
        /// key by name.
        /// </summary>
        public virtual Header Header { get; set; }
    }
}
