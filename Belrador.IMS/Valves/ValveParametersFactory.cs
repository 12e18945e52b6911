/*
 * Builds the parameter model for a one-way sixteen-port valve from plain values, converting the
 * delay from seconds, and rejects every other controller type.
 */
using System;
using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves
{
    public static class ValveParametersFactory
    {
        /// <summary>
        /// Parameters of a one-way sixteen-port valve, named after its type unless a name is given.
        /// </summary>
        public static ValveParametersModel Create(ValveControllerType valveControllerType, IMSController controller, byte maxAttemptsCount, int attemptDelaySeconds, int stepsPerFullRotation, double voltageCap, string name = null, string logDirectory = null)
        {
            switch (valveControllerType)
            {
                case ValveControllerType.SixteenPortValveController:
                case ValveControllerType.OneWaySixteenPort:
                    // Both enum names share one branch. A null name falls back to the enum's name,
                    // for example "OneWaySixteenPort", and a null logDirectory is passed on as is.
                    return new ValveParametersModel(name ?? valveControllerType.ToString(), controller, logDirectory)
                    {
                        MaxAttemptsCount = maxAttemptsCount,
                        AttemptDelay = TimeSpan.FromSeconds(attemptDelaySeconds),
                        StepsPerFullRotation = stepsPerFullRotation,
                        VoltageCap = voltageCap
                    };
                default:
                    // Every other type, the two-way ones included, throws NotSupportedException.
                    throw new NotSupportedException($"{valveControllerType} is not a one-way valve.");
            }
        }
    }
}
