/*
 * Carries heater controller settings with private setters. HeaterEnable becomes
 * IsControllerEnabled and SetPointTemperature becomes C1; C1, C2 and C3 default to 300, 50 and 5.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class HeaterConfig : IHeaterConfig
    {
        public HeaterConfig(bool HeaterEnable, double SetPointTemperature=300.0, double c2=50.0, double c3=5.0)
        {
            IsControllerEnabled = HeaterEnable;
            C1 = SetPointTemperature;
            C2 = c2;
            C3 = c3;
        }

        public bool IsControllerEnabled { get; private set; }

        public double C1 { get; private set; }

        public double C2 { get; private set; }

        public double C3 { get; private set; }
    }

}
