namespace Belrador.Common.Functions.Converters
{
    /// <summary>
    /// The hardware uses 255 for true and 0 for false.
    /// </summary>
    public static class ConvertTo
    {
        ///<Summary>
        /// Converts 0 to false, and 255 to true.
        ///</Summary>
        public static bool ByteToBool(this byte b)
        {
            // Only 255 counts as true; any other byte, including 1, is false.
            if (b == byte.MaxValue)
                return true;
            else
                return false;
        }

        ///<Summary>
        /// Converts false to 0, and true to 255.
        ///</Summary>
        public static byte BoolToByte(this bool b)
        {
            if (b)
                return byte.MaxValue;
            else
                return byte.MinValue;
        }

        ///<Summary>
        /// Converts MaxValue to true, and MinValue to false.
        ///</Summary>
        public static bool DoubleToBool(this double b)
        {
            // Only exactly double.MaxValue is true; everything else, including double.MinValue, is
            // false.
            if (b == double.MaxValue)
                return true;
            else
                return false;
        }

        ///<Summary>
        /// Converts double.MaxValue to true, and double.MinValue to false.
        ///</Summary>
        public static double BoolToDouble(this bool b)
        {
            // Encodes a bool as the double extremes, which DoubleToBool reads back.
            if (b)
                return double.MaxValue;
            else
                return double.MinValue;
        }
    }
}
