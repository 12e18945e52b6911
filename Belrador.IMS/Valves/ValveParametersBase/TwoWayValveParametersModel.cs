using Belrador.IMS.Controllers;

namespace Belrador.IMS.Valves.ValveParametersBase
{
    /// <summary>
    /// A two-way valve turns between a lower and an upper stop (stall). Near each stop it passes
    /// flow (from the flow voltage to the stall), in the middle it is off (between the lower and
    /// upper off voltages), and the targets are where a move aims for.
    /// </summary>
    public class TwoWayValveParametersModel : ValveParametersModel
    {
        public TwoWayValveParametersModel(string name, IMSController controller, string logDirectory)
            : base(name, controller, logDirectory)
        {
        }

        /// <summary>
        /// Steps added to a move that turns the other way than the move before.
        /// </summary>
        public int BackLashOffset { get; set; }
        public double LowerFlowVoltage { get; set; }
        public double LowerOffVoltage { get; set; }
        public double LowerStallVoltage { get; set; }
        public string LowerVoltageName { get; set; }
        public double TargetLower { get; set; }
        public double TargetOff { get; set; }
        public double TargetUpper { get; set; }
        public double UpperFlowVoltage { get; set; }
        public double UpperOffVoltage { get; set; }
        public double UpperStallVoltage { get; set; }
        public string UpperVoltageName { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()}, BackLashOffset {BackLashOffset}, {LowerVoltageName} {LowerStallVoltage}-{LowerFlowVoltage} V (target {TargetLower}), Off {LowerOffVoltage}-{UpperOffVoltage} V (target {TargetOff}), {UpperVoltageName} {UpperFlowVoltage}-{UpperStallVoltage} V (target {TargetUpper})";
        }
    }
}
