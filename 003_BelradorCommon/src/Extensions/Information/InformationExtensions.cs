using Belrador.Common;
using Belrador.Common.Functions;

namespace Belrador.Common.Extensions.Information
{
    /// <summary>
    /// Information extensions.
    /// </summary>
    public static class InformationExtensions
    {
        /// <summary>
        /// Determines whether this instance is numeric the specified obj.
        /// </summary>
        /// <returns><c>true</c> if this instance is numeric the specified obj; otherwise, <c>false</c>.</returns>
        /// <param name="obj">Object.</param>
        public static bool IsNumeric(this object obj)
        {
            // Booleans count as numeric here, because IsTypeNumeric lists TypeCode.Boolean.
            return Functions.Information.IsNumeric(obj);
        }

        /// <summary>
        /// Determines whether the type is numeric.
        /// </summary>
        /// <returns><c>true</c> if this instance is type numeric the specified type; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public static bool IsTypeNumeric(this System.Type type)
        {
            // Nullable numeric types such as int? also count as numeric.
            return Functions.Information.IsTypeNumeric(type);
        }

        /// <summary>
        /// Determines whether this instance is type byte the specified type.
        /// </summary>
        /// <returns><c>true</c> if this instance is type byte the specified type; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public static bool IsTypeByte(this System.Type type)
        {
            return Functions.Information.IsTypeByte(type);
        }

        /// <summary>
        /// Gets the public properties for this instance.
        /// </summary>
        /// <returns>The public properties.</returns>
        /// <param name="type">Type.</param>
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPublicProperties(this System.Type type)
        {
            // For interfaces this also returns properties from inherited interfaces, which
            // Type.GetProperties leaves out.
            return Functions.Information.GetPublicProperties(type);
        }

        /// <summary>
        /// Determines whether this instance is nullable type the specified type.
        /// </summary>
        /// <returns><c>true</c> if this instance is nullable type the specified type; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public static bool IsNullableType(this System.Type type)
        {
            return Functions.Information.IsNullableType(type);
        }
    }
}
