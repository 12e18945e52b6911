/*
 * Maintains a map from every public property name of the listed device interfaces to the name of
 * the derived-class member that handles it. Each entry starts mapped to itself. A derived property
 * claims an entry by calling SetMapItemKey, and GetMapItemValue reads the mapped name back. The
 * map is built in the base constructor, before any derived constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Utils.Reflection;

namespace Belrador.SL2.Models.Base
{
    public abstract class MapBase
    {
        /// <summary>
        /// The key is the interface property name; the value is the claiming member's name, or the
        /// key itself while unclaimed.
        /// </summary>
        private Dictionary< string, string > _MapItems;

        public MapBase()
        {
            Initialize();
        }

        public abstract string CalibrationPath { get; }
        public abstract string SettingsPath { get; }

        /// <summary>
        /// Called from a property with no argument, the caller's own name becomes the key; an
        /// unknown key throws KeyNotFoundException.
        /// </summary>
        internal string GetMapItemValue( [ CallerMemberName ] string key = "" )
        {
            return _MapItems[ key ];
        }

        internal IEnumerable< string > GetMapItemValues()
        {
            return _MapItems.Values;
        }

        [ Obsolete( "Use SetMapItemKey" ) ]
        protected T MapItem< T >( string key, [ CallerMemberName ] string componentName = null )
        {
            if( _MapItems[ key ] != key )
                throw new Exception( $"{key} Key is already mapped." );
            _MapItems[ key ] = componentName;
            return default( T );
        }

        protected T SetMapItemKey< T >( string key, [ CallerMemberName ] string componentName = null )
        {
            // An entry whose value differs from its key is already claimed and throws; an unknown
            // key throws KeyNotFoundException. For example, claiming key A from property B stores
            // B, so a second claim of A throws. A claim from a member with the same name as the
            // key leaves the entry unchanged and can repeat.
            if( _MapItems[key] != key)
                throw new Exception( $"{key} Key is already mapped." );
            _MapItems[key] = componentName;
            // The returned default(T) carries no mapping data.
            return default( T );
        }

        protected void UpdateMap()
        {
            foreach( var type in GetType().GetInterfaces() )
            {
                var parentName = type.Name;
                foreach( var propertyInfo in type.GetProperties() )
                {
                    var name = propertyInfo.Name;
                    var component = propertyInfo.GetValue( this );
                }
            }
        }

        void AddMapItem( Type type )
        {
            var properties = ReflectionHelper.GetPublicProperties( type );
            foreach( var property in properties )
            {
                // Dictionary.Add throws ArgumentException if two listed interfaces expose the same
                // property name.
                _MapItems.Add( property.Name, property.Name );
            }
        }

        void Initialize()
        {
            _MapItems = new Dictionary< string, string >();

            AddMapItem( typeof( Interfaces.IAnalogIns ) );
            AddMapItem( typeof( Interfaces.IAnalogOuts ) );
            AddMapItem( typeof( Interfaces.IGCIns ) );
            AddMapItem( typeof( Interfaces.IGCOuts ) );
            AddMapItem( typeof( Interfaces.IMPOSBits ) );
            AddMapItem( typeof( Interfaces.ILEDs ) );
            AddMapItem( typeof( Interfaces.IPressureSensors ) );
            AddMapItem( typeof( Interfaces.ISolenoids ) );
            AddMapItem( typeof( Interfaces.ITemperatureZones ) );
            AddMapItem( typeof( Interfaces.ITwoPosValves ) );
            AddMapItem( typeof( Interfaces.IVoltageSensors ) );
            AddMapItem( typeof( Interfaces.IMultiPositionValves ) );

            UpdateMap();
        }
    }
}
