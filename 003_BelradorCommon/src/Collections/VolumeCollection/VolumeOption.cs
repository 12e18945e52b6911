/*
 * Volume menu option whose equality rests on MenuItemName (ordinal, case-sensitive) and Value;
 * DisplayName is ignored, and GetHashCode mixes the same two members so equal options hash alike.
 */
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using System;

namespace Belrador.Common.Collections.VolumeCollection
{
    /// <summary>
    /// Volume Option Object to create the Volume Menu.
    /// </summary>
    public class VolumeOption : OptionModelBase<VolumeTypes>, IEquatable<VolumeOption>
    {
        public VolumeOption() { }

        /// <summary>
        /// The one name given becomes both MenuItemName and DisplayName.
        /// </summary>
        public VolumeOption(string displayName, VolumeTypes volumeValue) : base(displayName, volumeValue) { }

        public bool Equals(VolumeOption other)
        {
            if (!string.Equals(MenuItemName, other.MenuItemName))
                return false;

            if (this.Value != other.Value)
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type, so an instance of a subclass never equals a plain
            // VolumeOption.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals(obj as VolumeOption);
        }

        public override int GetHashCode()
        {
            int num = 13;

            num = num * 397 ^ Value.GetHashCode();

            // Null and empty names both contribute 0 to the hash.
            int DisplayNameHash = (!string.IsNullOrEmpty(MenuItemName)) ? MenuItemName.GetHashCode() : 0;
            num = num * 397 ^ DisplayNameHash;

            return num;
        }
    }
}
