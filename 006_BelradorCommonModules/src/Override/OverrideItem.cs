/*
 * Holds the editable state for one override entry, which may have child entries. An item is built
 * from an IOverrideItemParameters set or copied from another item. Property setters raise change
 * notifications through BindableBase, and on a parent the IsOverrideEnabled and IsVisible setters
 * push a changed value down to every child. Equality and hashing use board number, device name,
 * display name, port, parent flag and children, so an item and a parameter set with those same
 * values compare equal. Child lookups by name, port or board number return a shared blank item
 * instead of null when nothing matches.
 */
namespace Belrador.Common.Modules.Override
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    using Belrador.Ftdi;

    using Prism.Mvvm;

    [Serializable]
    public sealed class OverrideItem : BindableBase, IEquatable<OverrideItem>, IOverrideItemParameters, IEquatable<IOverrideItemParameters>, IOverrideConfiguration
    {
        #region Fields

        /// <summary>
        /// Shared fallback returned by every GetChild overload when no child matches; it is a
        /// single instance, so a change made through it is seen by every caller that received it.
        /// </summary>
        public static readonly OverrideItem BlankOverrideItem = new OverrideItem()
                                                                    {
                                                                        DisplayName = "Blank Item",
                                                                        DeviceName = "BlankItem"
                                                                    };

        private byte _Comport;

        private byte _ComportInUse;

        private byte _BoardNumber;

        private string _DeviceName;

        private string _DisplayName;

        private bool _IsOverrideEnabled;

        /// <summary>
        /// Starts true, so new items are visible until set otherwise.
        /// </summary>
        private bool _IsVisible = true;

        #endregion

        #region Constructors and Destructors

        public OverrideItem()
        {
        }

        /// <summary>
        /// Copies the descriptive fields of the parameter set, while Comport, ComportInUse and
        /// IsOverrideEnabled keep their defaults. Children are converted recursively and ordered by
        /// Index, and only when the parameters mark a parent.
        /// </summary>
        public OverrideItem(IOverrideItemParameters parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("Override item parameters");

            this.Index = parameters.Index;
            this.BoardNumber = parameters.BoardNumber;
            this.DeviceName = parameters.DeviceName;
            this.DisplayName = parameters.DisplayName;
            this.Port = parameters.Port;
            this.LayoutLocation = parameters.LayoutLocation;

            this.IsParent = parameters.IsParent;

            if (this.IsParent)
                parameters.Children.OrderBy(q => q.Index).ToList().ForEach(q => this.Children.Add(new OverrideItem(q)));
        }

        /// <summary>
        /// Deep copy: every field, and for a parent every child, is rebuilt through
        /// CopyAndReplaceAll.
        /// </summary>
        public OverrideItem(OverrideItem copyFrom)
        {
            this.CopyAndReplaceAll(copyFrom);
        }

        #endregion

        #region Public Properties

        public byte BoardNumber
        {
            get
            {
                return this._BoardNumber;
            }

            set
            {
                this.SetProperty(ref this._BoardNumber, value);
            }
        }

        public List<OverrideItem> Children { get; } = new List<OverrideItem>();

        public byte Comport
        {
            get
            {
                return this._Comport;
            }

            set
            {
                this.SetProperty(ref this._Comport, value);
            }
        }

        /// <summary>
        /// Excluded from XML serialization, unlike Comport, so only the configured port is saved.
        /// </summary>
        [XmlIgnore]
        public byte ComportInUse
        {
            get
            {
                return this._ComportInUse;
            }

            set
            {
                this.SetProperty(ref this._ComportInUse, value);
            }
        }

        public string DeviceName
        {
            get
            {
                return this._DeviceName;
            }

            set
            {
                this.SetProperty(ref this._DeviceName, value);
            }
        }

        public string DisplayName
        {
            get
            {
                return this._DisplayName;
            }

            set
            {
                this.SetProperty(ref this._DisplayName, value);
            }
        }

        public byte Index { get; set; }

        public bool IsOverrideEnabled
        {
            get
            {
                return this._IsOverrideEnabled;
            }

            set
            {
                // SetProperty returns true only when the value actually changes, so children are
                // updated only on a real change. Example: with the parent true and a child false,
                // setting the parent true again leaves that child false.
                if (this.SetProperty(ref this._IsOverrideEnabled, value) && this.IsParent)
                    this.Children.ForEach(q => q.IsOverrideEnabled = value);
            }
        }

        public bool IsParent { get; set; }

        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                return this._IsVisible;
            }

            set
            {
                // Same rule as IsOverrideEnabled: a changed value on a parent is pushed to each
                // child, and it cascades further when that child is itself a parent.
                if (this.SetProperty(ref this._IsVisible, value) && this.IsParent)
                    this.Children.ForEach(q => q.IsVisible = value);
            }
        }

        public FtdiChannel Port { get; set; }

        public LayoutLocation LayoutLocation { get; set; }

        /// <summary>
        /// Derived from Children by port, so it is not serialized; it returns BlankOverrideItem
        /// when no child uses that channel.
        /// </summary>
        [XmlIgnore]
        public OverrideItem PortA
        {
            get
            {
                return this.GetChild(FtdiChannel.A);
            }
        }

        [XmlIgnore]
        public OverrideItem PortB
        {
            get
            {
                return this.GetChild(FtdiChannel.B);
            }
        }

        [XmlIgnore]
        public OverrideItem PortC
        {
            get
            {
                return this.GetChild(FtdiChannel.C);
            }
        }

        [XmlIgnore]
        public OverrideItem PortD
        {
            get
            {
                return this.GetChild(FtdiChannel.D);
            }
        }

        #endregion

        #region Explicit Interfaces

        /// <summary>
        /// Builds a new list on each call, so adding to or removing from the returned list does not
        /// change Children.
        /// </summary>
        List<IOverrideItemParameters> IOverrideItemParameters.Children
        {
            get
            {
                return this.Children.Cast<IOverrideItemParameters>().ToList();
            }
        }

        #endregion

        #region Properties

        public static bool operator !=(OverrideItem x, OverrideItem y)
        {
            return !(x == y);
        }

        /// <summary>
        /// A null left side equals only a null right side; otherwise Equals decides, and it returns
        /// false for a null right side.
        /// </summary>
        public static bool operator ==(OverrideItem x, OverrideItem y)
        {
            if ((object)x == null && (object)y == null)
                return true;

            if ((object)x == null)
                return false;

            return x.Equals(y);
        }

        #endregion

        #region Public Methods and Operators

        public void CopyAndReplaceAll(OverrideItem copyFrom)
        {
            this.CopyAndReplaceAllExceptChildren(copyFrom);

            // IsParent here is the value just copied from copyFrom, so a non-parent source leaves
            // this item's existing children in place.
            if (this.IsParent)
            {
                this.Children.Clear();
                // Each child is rebuilt with the copy constructor, so the two trees share no child
                // objects.
                copyFrom.Children.ForEach(q => this.Children.Add(new OverrideItem(q)));
            }
        }

        public void CopyAndReplaceAllExceptChildren(OverrideItem copyFrom)
        {
            if (copyFrom == null)
                throw new ArgumentNullException(nameof(copyFrom));

            this.Index = copyFrom.Index;
            this.BoardNumber = copyFrom.BoardNumber;
            this.DeviceName = copyFrom.DeviceName;
            this.DisplayName = copyFrom.DisplayName;
            this.Port = copyFrom.Port;
            this.LayoutLocation = copyFrom.LayoutLocation;
            // IsParent is set before IsOverrideEnabled and IsVisible, so changes to those values
            // cascade to this item's current children; CopyAndReplaceAll then replaces those
            // children.
            this.IsParent = copyFrom.IsParent;
            this.Comport = copyFrom.Comport;
            this.IsOverrideEnabled = copyFrom.IsOverrideEnabled;
            this.ComportInUse = copyFrom.ComportInUse;
            this.IsVisible = copyFrom.IsVisible;
        }

        public OverrideItem GetChild(string deviceName)
        {
            // Never returns null, and when several children share the name, the first one in
            // Children wins.
            return this.HasChild(deviceName) ? this.Children.FirstOrDefault(q => q.DeviceName == deviceName) ?? BlankOverrideItem : BlankOverrideItem;
        }

        public OverrideItem GetChild(FtdiChannel port)
        {
            return this.HasChild(port) ? this.Children.FirstOrDefault(q => q.Port == port) ?? BlankOverrideItem : BlankOverrideItem;
        }

        public OverrideItem GetChild(byte boardNumber)
        {
            return this.HasChild(boardNumber) ? this.Children.FirstOrDefault(q => q.BoardNumber == boardNumber) ?? BlankOverrideItem : BlankOverrideItem;
        }

        public OverrideItem GetChild(string deviceName, byte boardNumber)
        {
            // Both the device name and the board number must match on the same child.
            return this.HasChild(deviceName, boardNumber) ? this.Children.FirstOrDefault(q => (q.DeviceName == deviceName) && (q.BoardNumber == boardNumber)) ?? BlankOverrideItem : BlankOverrideItem;
        }

        public bool HasChild(string deviceName)
        {
            return this.Children.Any(q => q.DeviceName == deviceName);
        }

        public bool HasChild(FtdiChannel port)
        {
            return this.Children.Any(q => q.Port == port);
        }

        public bool HasChild(byte boardNumber)
        {
            return this.Children.Any(q => q.BoardNumber == boardNumber);
        }

        public bool HasChild(string deviceName, byte boardNumber)
        {
            return this.Children.Any(q => (q.DeviceName == deviceName) && (q.BoardNumber == boardNumber));
        }

        public bool Equals(OverrideItem other)
        {
            return this.Equals((IOverrideItemParameters)other);
        }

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
        /// Index, LayoutLocation, Comport, ComportInUse, IsOverrideEnabled and IsVisible are
        /// ignored, so items that differ only in these compare equal.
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

            // Counts must match, and then both set differences must be empty, so child order is
            // ignored. Example: children [a, a, b] and [a, b, b] both have count 3 and no set
            // difference, so they compare equal.
            if (this.Children.Count != other.Children.Count)
                return false;

            // After the count check, both lists are either empty or not empty, so an empty pair
            // falls through to true.
            if (this.Children.Any() && other.Children.Any())
            {
                if (this.Children.Except(other.Children).Any())
                    return false;

                if (other.Children.Except(this.Children).Any())
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            const int HashingBase = 17;
            const int HashingMultiplier = 486187739;

            var hash = HashingBase;
            // The arithmetic wraps in the default unchecked context. Example: for board number 2,
            // 17 * 486187739 = 8265191563 wraps to -324743029, and adding 2 gives -324743027.
            hash = (hash * HashingMultiplier) + this.BoardNumber.GetHashCode();
            // Null and empty names both contribute 0. Equals still tells them apart, which is
            // allowed because only equal items need equal hashes.
            hash = (hash * HashingMultiplier) + (string.IsNullOrEmpty(this.DeviceName) ? 0 : this.DeviceName.GetHashCode());
            hash = (hash * HashingMultiplier) + (string.IsNullOrEmpty(this.DisplayName) ? 0 : this.DisplayName.GetHashCode());
            hash = (hash * HashingMultiplier) + this.Port.GetHashCode();
            hash = (hash * HashingMultiplier) + this.IsParent.GetHashCode();

            // Distinct child hashes are added, so neither child order nor duplicates change the hash, matching Equals.
            this.Children.Distinct().ToList().ForEach(q => { hash += q.GetHashCode(); });

            return hash;
        }

        #endregion

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine(
                $"Display Name: {this.DisplayName}, Device Name: {this.DeviceName}, Board Number: {this.BoardNumber.ToString()}, Port: {this.Port.ToString()}, Layout Location: {this.LayoutLocation.ToString()}, Is Parent? {this.IsParent.ToString()}, Override Enabled? {this.IsOverrideEnabled.ToString()}, Comport: {this.Comport.ToString()}, ");

            if (this.IsParent)
            {
                sb.Append("Children:");

                // Each child's text gets a five-space prefix and ends its own line. The
                // "Children:" label has no line break, so the first child follows it on the same
                // line.
                this.Children.ForEach(q => sb.AppendLine("     " + q.ToString()));
            }

            return sb.ToString();
        }
    }
}
