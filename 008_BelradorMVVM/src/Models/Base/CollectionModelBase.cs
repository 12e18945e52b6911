/*
 * Owns one typed item collection and, when DesignModeHelper.RunWpf runs its delegate, the default
 * WPF view over it. Deep cloning builds a fresh instance of the runtime type and fills it with
 * shallow clones of each item, so the copies keep their Guids. Disposing clears and then disposes
 * the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Xml.Serialization;
using Prism.Mvvm;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.Models.Base
{
    [Serializable]
    public abstract class CollectionModelBase<TCollection, TItem> : BindableBase
        where TCollection : CollectionBase<TItem>, new()
        where TItem : CollectionItemBase, new()
    {
        public TCollection Collection { get; } = new TCollection();

        public CollectionModelBase()
        {
            Collection = new TCollection();
            // CollectionView is only assigned inside the delegate passed to RunWpf, so it stays
            // null whenever that delegate does not run.
            DesignModeHelper.RunWpf(() => CollectionView = CollectionViewSource.GetDefaultView(Collection));
        }


        [XmlIgnore]
        public ICollectionView CollectionView { get; private set; }

        protected CollectionModelBase<TCollection, TItem> InternalDeepClone()
        {
            // The runtime type needs a public parameterless constructor, or Activator throws;
            // dynamic lets the code reach the derived instance's Collection without a cast.
            dynamic clonedInstance = Activator.CreateInstance(GetType());
            ReadOnlyObservableCollection<TItem> collection = new ReadOnlyObservableCollection<TItem>(Collection);
            foreach (TItem item in collection)
                clonedInstance.Collection.Add((TItem)((CollectionItemBase)item).ShallowClone());

            return clonedInstance;
        }

        protected CollectionModelBase<TCollection, TItem> InternalShallowClone()
        {
            // The copy shares this instance's Collection and CollectionView objects rather than
            // getting its own.
            return (CollectionModelBase<TCollection, TItem>)this.MemberwiseClone();
        }


        #region IDisposable methods
        ~CollectionModelBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                // The collection is only touched on explicit Dispose; the finalizer path skips
                // this block.
                Collection.Clear();
                Collection.Dispose();
            }
            _Disposed = true;
        }
        #endregion
        private bool _Disposed;
    }
}
