using System;
using Belrador.IMS.Controllers;

namespace Belrador.IMS.Valves.ValveParametersBase
{
    /// <summary>
    /// What a valve controller needs to move a valve: the drive, how many steps turn the valve
    /// once, the encoder voltage of one full turn, and how often and how long apart it tries.
    /// </summary>
    public class ValveParametersModel
    {
        public ValveParametersModel(string name, IMSController controller, string logDirectory)
        {
            Name = name;
            Controller = controller;
            LogDirectory = logDirectory;
        }

        public TimeSpan AttemptDelay { get; set; }
        public IMSController Controller { get; }
        public string LogDirectory { get; }
        public byte MaxAttemptsCount { get; set; } = 4;
        public string Name { get; }
        public int StepsPerFullRotation { get; set; }
        public double VoltageCap { get; set; }

        public override string ToString()
        {
            return $"{Name} on COM{Controller.Comport}: StepsPerFullRotation {StepsPerFullRotation}, VoltageCap {VoltageCap}, AttemptDelay {AttemptDelay.TotalSeconds} s, MaxAttemptsCount {MaxAttemptsCount}";
        }
    }
}
