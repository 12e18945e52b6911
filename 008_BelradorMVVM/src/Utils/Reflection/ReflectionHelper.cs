using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Belrador.MVVM.Utils.Reflection
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// This walks up the base-type chain and includes non-public members, so a private property
        /// declared on a base class is still found. It returns null if no type in the chain
        /// declares the name.
        /// </summary>
        static PropertyInfo GetPropertyInfo(Type type, string propertyName)
        {
            PropertyInfo propertyInfo = null;

            do
            {
                propertyInfo = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                type = type.BaseType;
            }
            while (propertyInfo == null && type != null);

            return propertyInfo;
        }

        /// <summary>
        /// According to <see href="https://stackoverflow.com/questions/3558966/how-to-get-all-properties-of-all-implemented-interfaces-using-reflection/9088154"/> there was a bug in .Net prior to 4.0 that prevented
        /// getting all the properties of an Interface 'type' in one call.  I found this, tried it, and it seems to work.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PropertyInfo[] GetPublicProperties(Type type)
        {
            // Interfaces do not expose inherited interface members through GetProperties. Each
            // interface reachable from this one is therefore visited breadth-first, once each, and
            // its properties are collected.
            if (type.IsInterface)
            {
                var propertyInfos = new List<PropertyInfo>();

                var considered = new List<Type>();
                var queue = new Queue<Type>();
                considered.Add(type);
                queue.Enqueue(type);
                while (queue.Count > 0)
                {
                    var subType = queue.Dequeue();
                    foreach (var subInterface in subType.GetInterfaces())
                    {
                        if (considered.Contains(subInterface))
                        {
                            continue;
                        }

                        considered.Add(subInterface);
                        queue.Enqueue(subInterface);
                    }

                    var typeProperties = subType.GetProperties(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);

                    var newPropertyInfos = typeProperties
                        .Where(x => !propertyInfos.Contains(x));

                    // Newly found properties are inserted at the front, so properties of more
                    // distant interfaces end up before those of the starting interface.
                    propertyInfos.InsertRange(0, newPropertyInfos);
                }

                return propertyInfos.ToArray();
            }

            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
        }

        public static object GetPropertyValue(this object obj, string propertyName)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            Type objType = obj.GetType();
            PropertyInfo propInfo = GetPropertyInfo(objType, propertyName);
            // An unknown name is reported as ArgumentOutOfRange instead of returning null, so a
            // misspelled binding fails loudly.
            if (propInfo == null) throw new ArgumentOutOfRangeException("propertyName",
                                                                        string.Format("Couldn't find property {0} in type {1}", propertyName, objType.FullName));
            return propInfo.GetValue(obj, null);
        }

        public static object GetPropertyValue(this object obj, PropertyInfo propInfo)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            if (propInfo == null) throw new ArgumentNullException("propInfo");
            return propInfo.GetValue(obj, null);
        }

        public static void SetPropertyValue(this object obj, string propertyName, object val)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            Type objType = obj.GetType();
            PropertyInfo propInfo = GetPropertyInfo(objType, propertyName);
            if (propInfo == null) throw new ArgumentOutOfRangeException("propertyName",
                                                                        string.Format("Couldn't find property {0} in type {1}", propertyName, objType.FullName));
            propInfo.SetValue(obj, val, null);
        }

        /// <summary>
        /// A null type counts as "does not implement", so callers need no null check.
        /// </summary>
        public static bool ImplementsIConvertible(Type type)
        {
            if (type == null) return false;
            return type.GetInterfaces()
                    .Contains(typeof(IConvertible));
        }

        /// <summary>
        /// An explicit mechanism designed to set the value of a property, while handling Nullable or Interfaces that IConvertible appropriately.
        /// Suitable for situations where the type of <paramref name="propertyToSet"/> has the same type of <paramref name="value"/>.  
        /// <para>Updated 5/9/2020, to include handling for properties that had a PropertyType deriving from a class with no IConvertible interface.</para>
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="propertyToSet"></param>
        /// <param name="targetObject"></param>
        /// <param name="value"></param>
        public static void SetValue<TValue>(PropertyInfo propertyToSet,
                                            object targetObject,
                                            TValue value)
        {
            // The string passed here becomes the parameter name of the exception, not its message.
            if (propertyToSet == null) throw new ArgumentNullException($"{nameof(propertyToSet)} cannot be null");
            if (targetObject == null) throw new ArgumentNullException($"{nameof(targetObject)} cannot be null");
            // A read-only property is skipped without any signal to the caller.
            if (!propertyToSet.CanWrite) return;
            // The value is converted to the property's type first, so an int can be written to a
            // long or a double property. A conversion failure throws from Convert.ChangeType.
            object setVal = TryChangeType(value, propertyToSet.PropertyType);
            propertyToSet.SetValue(targetObject, setVal);
        }

        /// <summary>
        /// Attempts to retrieve the value of property <paramref name="propInfo"/> from instance <paramref name="valueSource"/>, 
        /// so that it may be converted to type <paramref name="conversionType"/>.
        /// If there is no specified source object value, or if that object does not implement IConvertible, 
        /// then the original source object is returned.
        /// </summary>
        /// <param name="propInfo"></param>
        /// <param name="valueSource"></param>
        /// <param name="conversionType"></param>
        /// <returns></returns>
        public static object TryChangeType(PropertyInfo propInfo,
                                   object valueSource,
                                   Type conversionType)
        {
            if (propInfo == null) throw new ArgumentNullException(nameof(propInfo));
            if (valueSource == null) throw new ArgumentNullException(nameof(valueSource));
            if (conversionType == null) throw new ArgumentNullException(nameof(conversionType));


            object src = propInfo.GetValue(valueSource);
            if (src == null) return src;
            // The check is on the property's declared type, but the conversion targets
            // conversionType. Nullable targets are unwrapped, so for example int? converts to int.
            if (ImplementsIConvertible(Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType)) 
                return Convert.ChangeType(src, Nullable.GetUnderlyingType(conversionType) ?? conversionType);
            else return src;
        }



        /// <summary>
        /// If conversionType implements IConvertible, returns the converted value of parameter <paramref name="value"/>, as determined by returning Convert.ChangeType(value, conversionType);
        /// Otherwise, returns a reference to the original value <paramref name="value"/>.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="conversionType"></param>
        /// <returns>The converted value, or returns a reference to the original value <paramref name="value"/>.</returns>
        public static object TryChangeType(object value, Type conversionType)
        {
            // A null value is returned as is, before conversionType is checked, so a null
            // conversionType is tolerated when value is null.
            if (value == null) return value;
            if (conversionType == null) throw new ArgumentNullException(nameof(conversionType));
            Type type = value.GetType();
            if (value == null) return value;
            // Only values whose runtime type is IConvertible are converted; any other object is
            // returned as the same reference.
            if (ImplementsIConvertible(type)) return Convert.ChangeType(value, Nullable.GetUnderlyingType(conversionType) ?? conversionType);
            else return value;
        }

    }
}
