/*
 * Copies values between objects by matching public property names through reflection, or sets
 * properties from a string dictionary keyed by property name. Deep-cloneable values are cloned, so
 * the target does not share them with the source. Other values go through a type-conversion
 * helper. Any exception stops the copy partway and is logged, not rethrown, so callers see no
 * failure and may get a partly updated target.
 */
using Belrador.Logging;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Utils.Reflection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrador.Common.Utils
{
    public static class ClassCopyUtil
    {
        #region Methods

        /// <summary>
        /// Walks the target's writable properties and takes the first readable source property with
        /// the same name, so properties present on only one side are left untouched.
        /// </summary>
        public static void CopyFromOther<TSource, TTarget>( TSource source, TTarget target )
            where TSource : class
            where TTarget : class
        {
            // A null source or target returns quietly without logging, leaving the target as it
            // was.
            if ( source == null )
                return;

            if ( target == null )
                return;

            try
            {
                // Uses the declared generic types, not the runtime types. When TTarget is a base
                // type, properties that exist only on a derived runtime class are neither read nor
                // written.
                var targetProperties = ReflectionHelper.GetPublicProperties( typeof ( TTarget ) );
                var sourceProperties = ReflectionHelper.GetPublicProperties( typeof ( TSource ) );

                foreach ( var targetProp in targetProperties )
                {
                    if ( !targetProp.CanWrite ) // target property must be able to be set
                        continue;

                    var sourceProp = sourceProperties.FirstOrDefault( p => p.Name == targetProp.Name );

                    if ( sourceProp == null )
                        continue;

                    if ( !sourceProp.CanRead ) // source property must be able to be read
                        continue;

                    object value = null;

                    // The source value is read here, and read again inside TryChangeType when it
                    // is not cloneable.
                    if ( ReflectionHelper.GetPropertyValue( source, sourceProp ) is IDeepCloneable clonable )
                    {
                        value = clonable.DeepClone();
                    }
                    else
                    {
                        value = ReflectionHelper.TryChangeType( sourceProp, source, targetProp.PropertyType );
                    }

                    // Every matched property is written, even when the converted value is null.
                    targetProp.SetValue( target, value );
                }
            }
            catch ( Exception ex )
            {
                // A failure on one property ends the loop, and properties already set keep their
                // new values.
                DebugLog.WriteToLog( @"C:\SmartLabs\Data\ErrorLogs\ClassCopyDebugLog.txt", ex, "" );

                Debug.WriteLine( ex.Message );
                Debug.WriteLine( ex.StackTrace );
            }
        }

        public static void CopyFromSame<TClass>( TClass source, TClass target )
            where TClass : class
        {
            CopyFromOther( source, target );
        }

        /// <summary>
        /// Unlike CopyFromOther, this uses the runtime type of target. Keys are matched through the
        /// dictionary's own key comparer.
        /// </summary>
        public static void CopyFromParametersDictionary<TClass>( IReadOnlyDictionary<string, string> parametersDictionary,
            TClass target )
            where TClass : class, new()
        {
            try
            {
                var targetProperties = ReflectionHelper.GetPublicProperties( target.GetType() );

                foreach ( var targetProp in targetProperties )
                {
                    if ( parametersDictionary.ContainsKey( targetProp.Name ) )
                    {
                        // Enum properties are parsed from the stored text with Enum.Parse. This is
                        // case-sensitive and also accepts numeric strings, and an unknown name
                        // throws, ending the loop. Other types receive the raw string through
                        // ReflectionHelper.SetValue.
                        if ( targetProp.PropertyType.BaseType.Equals( typeof(Enum) ) == true )
                            ReflectionHelper.SetValue( targetProp, target,
                                Enum.Parse( targetProp.PropertyType, parametersDictionary[targetProp.Name] ) );
                        else
                            ReflectionHelper.SetValue( targetProp, target, parametersDictionary[targetProp.Name] );
                    }
                }
            }
            catch ( Exception ex )
            {
                DebugLog.WriteToLog( @"C:\SmartLabs\Data\ErrorLogs\ClassCopyDebugLog.txt", ex, "" );
                
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        #endregion //Methods
    }
}
