using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Belrador.Common;

namespace Belrador.Common.Functions
{
    /// <summary>
    /// Information.
    /// </summary>
    public static class Information
    {
        /// <summary>
        /// Determines whether a type is an interface
        /// </summary>
        /// <returns><c>true</c> if this instance is type interface the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
        public static bool IsTypeInterface(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // Non-interface types throw an exception instead of returning false, so this method
            // can only ever return true.
            if (!type.IsInterface)
                throw new ArgumentException("Only inteface types supported.");

            return type.IsInterface;
        }

        /// <summary>
        /// Determines if the type implements IConvertible.
        /// </summary>
        /// <returns><c>true</c> if type implements IConvertible otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
        public static bool ImplementsIConvertible(Type type)
        {
            if (type == null)
                return false;

            // Only interfaces the type implements are checked; a null type gives false.
            return type.GetInterfaces().Contains(typeof(IConvertible));
        }

        /// <summary>
        /// Gets the public properties for this interface.
        /// </summary>
        /// <returns>The public properties.</returns>
        /// <param name="type">Type.</param>
        public static IEnumerable<PropertyInfo> GetPublicProperties(Type type)
        {
            if (!type.IsInterface)
                return type.GetProperties();

            // Interfaces do not expose their inherited interface properties through GetProperties,
            // so each inherited interface is queried and the results are concatenated.
            return (new Type[] { type }).Concat(type.GetInterfaces()).SelectMany(i => i.GetProperties());
        }

        /// <summary>
        /// Determines whether this instance is nullable type the specified type.
        /// </summary>
        /// <returns><c>true</c> if this instance is nullable type the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
        public static bool IsNullableType(Type type)
        {
            // Only closed Nullable<T> counts; a null type throws.
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// Determines whether a type is a byte including nullable byte.
        /// </summary>
        /// <returns><c>true</c> if this instance is type byte the specified type; otherwise, <c>false</c>.</returns>
        /// <param name="type">Type.</param>
        public static bool IsTypeByte(Type type)
        {
            if (type == null)
                return false;

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                    return true;

                case TypeCode.Object:
                    // Nullable<byte> has TypeCode.Object, so it is unwrapped and checked again.
                    if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                    {
                        return IsTypeByte(Nullable.GetUnderlyingType(type));
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Determines whether this instance is numeric the specified obj.
        /// </summary>
        /// <returns><c>true</c> if this instance is numeric the specified obj; otherwise, <c>false</c>.</returns>
        /// <param name="obj">Object.</param>
        public static bool IsNumeric(object obj)
        {
            if (obj == null)
                return false;

            if (IsTypeNumeric(obj.GetType()))
                return true;

            try
            {
                // Strings use TryParse so that bad text returns false without throwing an
                // exception.
                if (obj is string)
                {
                    double d;
                    return double.TryParse(obj.ToString(), out d);
                }

                // Other types are parsed through their ToString text under the current culture; a
                // parse failure is caught and returns false.
                double result = double.Parse(obj.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether a type is numeric
        /// </summary>
        /// <returns><c>true</c> if this instance is type numeric the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
        public static bool IsTypeNumeric(Type type)
        {
            if (type == null)
                return false;

            // Boolean is deliberately counted as numeric; Char is not.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;

                // Nullable numerics report TypeCode.Object, so the underlying type is checked
                // again.
                case TypeCode.Object:
                    if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                    {
                        return IsTypeNumeric(Nullable.GetUnderlyingType(type));
                    }
                    return false;
            }
            return false;
        }
    }
}
