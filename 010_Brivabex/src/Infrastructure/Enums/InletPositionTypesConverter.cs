namespace Brivabex.Infrastructure.Enums
{
    public static class InletPositionTypesConverter
    {
        /// <summary>
        /// Converts a string representation of a value from a View to a InletPositionType.
        /// </summary>
        /// <param name="value">A string representation of a InletPositionType; either empty, "1", "2", "3" or "4".</param>
        /// <returns>A InletPositionType value represented by the specified string.</returns>
        public static InletPositionTypes FromString(string value) // 20210203 Note: This is converting a string representation of a value from a View to a InletPositionType. Comments added to try and avoid confusion.
        {
            // Only exact "1" to "4" are recognised. " 1", "01", "5" and null all become Empty.
            if (string.IsNullOrEmpty(value))
            {
                return InletPositionTypes.Empty;
            }
            switch (value)
            {
                case "1": return InletPositionTypes.One;
                case "2": return InletPositionTypes.Two;
                case "3": return InletPositionTypes.Three;
                case "4": return InletPositionTypes.Four;
            }
            return InletPositionTypes.Empty;
        }

        /// <summary>
        /// Converts the specified InletPositionType input to an integer representative value.
        /// </summary>
        public static int ToInt32
            (InletPositionTypes inletPositionType)
        {
            // Kept in step with InletPositionTypesExtensions.ToInt32.
            switch (inletPositionType)
            {
                case InletPositionTypes.One: return 1;
                case InletPositionTypes.Two: return 2;
                case InletPositionTypes.Three: return 3;
                case InletPositionTypes.Four: return 4;
            }
            return 0;
        }

        /// <summary>
        /// Converts the specified InletPositionType input to either an empty string for Empty or a string format of an integer representative value
        /// </summary>
        public static string ToString
            (InletPositionTypes inletPositionType)
        {
            // Round-trips with FromString. Empty gives "", and Three gives "3", which FromString
            // reads back as Three.
            var result = ToInt32(inletPositionType);
            if (result == 0)
            {
                return string.Empty;
            }
            else return result.ToString();
        }
    }
}
