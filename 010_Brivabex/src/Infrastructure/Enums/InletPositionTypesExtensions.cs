/*
 * Extension methods that turn an inlet position into a tower selection or a number. Empty and any
 * unmatched value become Error, 0 or 7200, depending on the method.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Brivabex.Infrastructure.Enums
{
    public static class InletPositionTypesExtensions
    {
        /// <summary>
        /// Only One to Three have towers; Four, Empty and any other value give TowerSelect.Error.
        /// </summary>
        public static TowerSelect ConvertToTowerSelect
            (this InletPositionTypes inletPositionTypes)
        {
            switch (inletPositionTypes)
            {
                case InletPositionTypes.One:
                    return TowerSelect.Tower1;

                case InletPositionTypes.Two:
                    return TowerSelect.Tower2;

                case InletPositionTypes.Three:
                    return TowerSelect.Tower3;

                default:
                    return TowerSelect.Error;
            }
        }

        /// <summary>
        /// Returns the same property as ToInt32() except it defaults Empty (0) as  7200.
        /// </summary>
        public static int ToIntWithDefaultAs7200
           (this InletPositionTypes inletPositionType)
        {
            // Calls the ToInt32 in this class, where Empty maps to 0; that 0 is then replaced by
            // 7200. Example: Two gives 2, and Empty gives 7200.
            var result = ToInt32(inletPositionType);
            if (result == 0)
                return 7200;
            else return result;
        }

        /// <summary>
        /// Converts the specified InletPositionType input to an integer representative value.
        /// </summary>
        public static int ToInt32
            (this InletPositionTypes inletPositionType)
        {
            switch (inletPositionType)
            {
                case InletPositionTypes.One: return 1;
                case InletPositionTypes.Two: return 2;
                case InletPositionTypes.Three: return 3;
                case InletPositionTypes.Four: return 4;
            }
            // Empty and any value other than One to Four end here.
            return 0;
        }
    }
}
