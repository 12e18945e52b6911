/*
 * Gives each item an identity Guid at construction and bases equality and hashing on that Guid
 * alone, not on property values. Because MemberwiseClone copies the Guid, a shallow clone equals
 * its source and hashes the same.
 */
using System;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    [Serializable]
    public class CollectionItemBase : BindableBase, IEquatable<CollectionItemBase>, ICollectionItem
    {
        public CollectionItemBase()
        {
            Guid = Guid.NewGuid();
        }

        public System.Guid Guid { get; }

        public virtual CollectionItemBase ShallowClone()
        {
            // The clone keeps the same Guid and the same runtime type, so it compares equal to
            // this item.
            return (CollectionItemBase)this.MemberwiseClone();
        }

        /// <summary>
        /// Provides a value equality operator for CollectionItemBase.
        /// </summary>
        public static Boolean operator !=(CollectionItemBase item1, CollectionItemBase item2)
        {
            // Two null references count as equal; otherwise the instance Equals decides.
            if (item1 is null)
                return !(item2 is null);

            return !item1.Equals(item2);
        }

        /// <summary>
        /// Provides a value equality operator for CollectionItemBase.
        /// </summary>
        public static Boolean operator ==(CollectionItemBase item1, CollectionItemBase item2)
        {
            if (item1 is null)
                return item2 is null;

            return item1.Equals(item2);
        }

        public override Boolean Equals(Object obj)
        {
            if ((Object)obj == null)
                return false;

            if (Object.ReferenceEquals(this, obj))
                return true;

            // Exact runtime types must match, so a base instance and a derived instance never
            // compare equal through this overload.
            if (obj.GetType() != GetType())
                return false;

            return Equals(obj as CollectionItemBase);
        }

        public Boolean Equals(CollectionItemBase other)
        {
            if ((Object)other == null)
                return false;

            // Only the Guid is compared; for example, two items with identical property values but
            // separate constructions are unequal.
            return Guid.Equals(other.Guid);
        }

        public override Int32 GetHashCode()
        {
            return Guid.GetHashCode();
        }
    }
}
