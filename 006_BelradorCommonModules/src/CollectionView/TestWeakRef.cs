/*
 * Creates a collection view over a new empty string list, wraps the view in a weak reference and
 * reads the reference's target back as a list.
 */
using System;
using System.Collections.Generic;
using Belrador.Common.Modules.CollectionView;

namespace Belrador.Common.Modules.CollectionView
{
    class TestWeakRef
    {
        public void Test()
        {
            List<string> list = new List<string>();
            ListCollectionViewExtended listCollection = new ListCollectionViewExtended(list);

            WeakReference weakRef = new WeakReference(listCollection);

            List<string> localList = weakRef.Target as List<string>;
        }
    }
}
