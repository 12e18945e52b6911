/*
 * Describes up to five inlets of a rotary autosampler. Each inlet is either null, meaning not
 * configured, or a ConfigurationItem holding the inlet type, an override flag and the serial port
 * numbers of its controllers. ConfigurationItem is immutable after construction, and its Is… flags
 * are worked out on each read from InletType through RotaryInletTypeExtensions.
 * InletConfiguration.ToString joins the five item strings into a report with one line per inlet.
 */
using System.Text;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Belrador.Instruments.AutoSamplers.Rotary.Configuration
{
    public class InletConfiguration
    {
        public ConfigurationItem InletOne { get; set; }
        public ConfigurationItem InletTwo { get; set; }
        public ConfigurationItem InletThree { get; set; }
        public ConfigurationItem InletFour { get; set; }
        public ConfigurationItem InletFive { get; set; }

        #region Overrides of Object

        /// <summary>
        ///     Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        ///     A string that represents the current object.
        /// </returns>
       public override string ToString()
       {
            // Builds exactly five lines, one per inlet property, whether or not that inlet is
            // configured.
            StringBuilder stringBuilder = new StringBuilder();

            // The null-conditional call plus ?? lets a null inlet print "Not Configured" instead
            // of throwing.
            stringBuilder.AppendLine($"Inlet 1 Configuration: {InletOne?.ToString() ?? "Not Configured"}");
            stringBuilder.AppendLine($"Inlet 2 Configuration: {InletTwo?.ToString() ?? "Not Configured"}");
            stringBuilder.AppendLine($"Inlet 3 Configuration: {InletThree?.ToString() ?? "Not Configured"}");
            stringBuilder.AppendLine($"Inlet 4 Configuration: {InletFour?.ToString() ?? "Not Configured"}");
            stringBuilder.AppendLine($"Inlet 5 Configuration: {InletFive?.ToString() ?? "Not Configured"}");

            // AppendLine adds a newline after every entry, so the result ends with a trailing
            // newline.
            return stringBuilder.ToString();
       }

        #endregion
    }

    public class ConfigurationItem
    {
        /// <summary>
        /// An inlet of the given type with no override and no ports (the default instruments).
        /// </summary>
        public ConfigurationItem(RotaryInletTypes inletType) : this(inletType, false, 0, 0)
        {
        }

        /// <summary>
        /// twoWayValveComport is optional and defaults to 0. The one-argument constructor relies on
        /// this and also passes false and 0 for the other two ports.
        /// </summary>
        public ConfigurationItem(RotaryInletTypes inletType, bool isOverrideEnabled, byte unicardComport, byte valveComport, byte twoWayValveComport = 0)
        {
            InletType = inletType;
            IsOverrideEnabled = isOverrideEnabled;
            UnicardComport = unicardComport;
            ValveComport = valveComport;
            TwoWayValveComport = twoWayValveComport;
        }

        public RotaryInletTypes InletType { get; }

        /// <summary>
        /// Computed on every access from InletType, never stored, so these flags always agree with
        /// the type.
        /// </summary>
        public bool Is7016CA2 => InletType.Is7016CA2();

        public bool Is7016D => InletType.Is7016D();

        public bool Is7032 => InletType.Is7032();

        public bool Is7032D => InletType.Is7032D();

        /// <summary>
        /// True for both E7032 and E7032D.
        /// </summary>
        public bool IsAny7032 => InletType.IsAny7032();

        public bool IsOverrideEnabled { get; }

        /// <summary>
        /// True for E7016D and E7016CA2, so IsTower and IsAny7032 are never both true. A SingleCan
        /// inlet has both false.
        /// </summary>
        public bool IsTower => InletType.IsTower();

        public byte TwoWayValveComport { get; }

        public byte UnicardComport { get; }

        public byte ValveComport { get; }

        #region Overrides of Object

        /// <summary>
        ///     Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        ///     A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // ValveComport is printed under the label "IMS Comport". The byte ports format as
            // plain decimal numbers.
            return $"Inlet Type: {InletType.GetDisplayNameFromInletType()}, OverrideEnabled? {IsOverrideEnabled.ToString()}, Unicard comport: {UnicardComport.ToString()}, IMS Comport: {ValveComport.ToString()}, TwoWay IMS Comport: {TwoWayValveComport.ToString()}";
        }

        #endregion
    }
}
