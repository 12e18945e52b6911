/*
 * Declares contracts for change-tracked value objects, in a non-generic form and a generic form.
 * Each form has a factory whose Create returns one such object. Both forms add a changed flag, a
 * last-changed timestamp and the value to their parameter interfaces. They also redeclare
 * GetHashCode and ToString with new, so both can be called through the interface.
 */
using Belrador.Common.Directories;
using Belrador.MVVM.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Belrador.Common.DTO
{
    public interface IBelradorDataObjectFactory<T>
    {
        IBelradorDataObject<T> Create();
    }

    public interface IBelradorDataObjectFactory
    {
        IBelradorDataObject Create();
    }

    /// <summary>
    /// The non-generic form exposes Value as object, so callers can read it without knowing the
    /// value type.
    /// </summary>
    public interface IBelradorDataObject : IBelradorDataObjectParameters, INotifyPropertyChanged, IDeepCloneable, IEquatable<IBelradorDataObject>
    {
        bool HasChanged { get; }
        BelradorTimestampUTC LastChanged { get; }
        object Value { get; }

        new int GetHashCode();

        new string ToString();
    }

    /// <summary>
    /// The generic form clones to its own interface type and compares against it, so Equals works
    /// on the typed form.
    /// </summary>
    public interface IBelradorDataObject<T> : IBelradorDataObjectParameters<T>, INotifyPropertyChanged, IDeepCloneable<IBelradorDataObject<T>>, IEquatable<IBelradorDataObject<T>>
    {
        bool HasChanged { get; }
        BelradorTimestampUTC LastChanged { get; }
        T Value { get; }

        /// <summary>
        /// Must agree with Equals on IBelradorDataObject&lt;T&gt;, or hash-based collections will
        /// behave wrongly.
        /// </summary>
        new int GetHashCode();

        new string ToString();
    }
}
