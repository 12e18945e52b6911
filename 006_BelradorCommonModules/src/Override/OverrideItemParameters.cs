/*
 * Describes one override entry whose values are fixed at construction; only the child list and
 * parent flag change later, through SetChildren. It compares equal to any IOverrideItemParameters,
 * including an OverrideItem, that shares board number, device name, display name, port, parent
 * flag and children. It uses the same rules and hash as OverrideItem, so the two types can be
 * matched against each other in collections.
 */
namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Belrador.Ftdi;

    public sealed class OverrideItemParameters : IEquatable<OverrideItemParameters>, IOverrideItemParameters, IEquatable<IOverrideItemParameters>, IParent
    {
        #region Constructors and Destructors

        /// <summary>
        /// Port defaults to FtdiChannel.None and layout to Column1. IsParent starts false and
        /// Children starts empty until SetChildren is called.
        /// </summary>
        public OverrideItemParameters(byte index, string deviceName, byte boardNumber, string displayName, FtdiChannel port = FtdiChannel.None, LayoutLocation layoutLocation = LayoutLocation.Column1)
        {
            this.Index = index;
            this.DeviceName = deviceName;
            this.BoardNumber = boardNumber;
            this.DisplayName = displayName;
            this.Port = port;
            this.LayoutLocation = layoutLocation;
        }

        #endregion

        #region Public Properties

        public byte BoardNumber { get; }

        public List<IOverrideItemParameters> Children { get; } = new List<IOverrideItemParameters>();

        public bool IsParent { get; private set; }

        public string DeviceName { get; }

        public LayoutLocation LayoutLocation { get; }

        public byte Index { get; }

        #endregion

        #region IOverrideItemParameters Members

        public string DisplayName { get; }

        public FtdiChannel Port { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Marks the entry as a parent and appends the children sorted by Index; a null or empty
        /// sequence throws. A second call adds to the existing children instead of replacing them,
        /// so two calls with two children each leave four.
        /// </summary>
        public void SetChildren(IEnumerable<IOverrideItemParameters> children)
        {
            if ((children == null) || !children.Any())
                throw new ArgumentException("SetChildren: children cannot be null or empty", nameof(children));

            this.IsParent = true;
            // OrderBy is stable, so children that share an Index keep their input order.
            this.Children.AddRange(children.OrderBy(q => q.Index));
        }

        #endregion

        #region IEquatable Implementation

        public static bool operator !=(OverrideItemParameters x, OverrideItemParameters y)
        {
            return !(x == y);
        }

        /// <summary>
        /// A null left side equals only a null right side; otherwise Equals handles a null right
        /// side by returning false.
        /// </summary>
        public static bool operator ==(OverrideItemParameters x, OverrideItemParameters y)
        {
            if ((object)x == null && (object)y == null)
                return true;

            if ((object)x == null)
                return false;

            return x.Equals(y);
        }

        public bool Equals(OverrideItemParameters other)
        {
            return this.Equals((IOverrideItemParameters)other);
        }

        /// <summary>
        /// Any object that implements IOverrideItemParameters is compared by value, and objects of
        /// other types are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj is IOverrideItemParameters)
                return this.Equals(obj as IOverrideItemParameters);
            return false;
        }

        /// <summary>
        /// Index and LayoutLocation take no part in equality.
        /// </summary>
        public bool Equals(IOverrideItemParameters other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.BoardNumber != other.BoardNumber)
                return false;

            if (this.DeviceName != other.DeviceName)
                return false;

            if (this.DisplayName != other.DisplayName)
                return false;

            if (this.Port != other.Port)
                return false;

            if (this.IsParent != other.IsParent)
                return false;

            // Children are compared as sets after a count check, so order is ignored and [a, a, b]
            // equals [a, b, b].
            if (this.Children.Count != other.Children.Count)
                return false;

            if (this.Children.Any() && other.Children.Any())
            {
                if (this.Children.Except(other.Children).Any())
                    return false;

                if (other.Children.Except(this.Children).Any())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Computed the same way as OverrideItem.GetHashCode, so equal parameter sets and items
        /// produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            const int HashingBase = 17;
            const int HashingMultiplier = 486187739;

            var hash = HashingBase;
            hash = (hash * HashingMultiplier) + this.BoardNumber.GetHashCode();
            hash = (hash * HashingMultiplier) + (string.IsNullOrEmpty(this.DeviceName) ? 0 : this.DeviceName.GetHashCode());
            hash = (hash * HashingMultiplier) + (string.IsNullOrEmpty(this.DisplayName) ? 0 : this.DisplayName.GetHashCode());
            hash = (hash * HashingMultiplier) + this.Port.GetHashCode();
            hash = (hash * HashingMultiplier) + this.IsParent.GetHashCode();

            this.Children.Distinct().ToList().ForEach(q => { hash += q.GetHashCode(); });

            return hash;
        }

        #endregion
    }
}
