/*
 * Contract for items identified by a Guid, with equality, hashing and shallow cloning defined in
 * terms of CollectionItemBase.
 */
using System;

namespace Belrador.MVVM.Models.Base
{
    public interface ICollectionItem
    {
        Guid Guid { get; }
        bool Equals(CollectionItemBase other);
        bool Equals(object obj);
        int GetHashCode();
        CollectionItemBase ShallowClone();
    }
}
