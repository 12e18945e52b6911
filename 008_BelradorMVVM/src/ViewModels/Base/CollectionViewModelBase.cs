/*
 * Keeps one collection model and forwards its three event streams (collection changes, item
 * property changes and model property changes) to abstract hooks that subclasses implement. The
 * field starts as a new TModel that the constructor subscribes to. Assigning Model unsubscribes
 * and disposes the previous model before subscribing to the new one, so one model is wired at a
 * time. Collection and CollectionView read through Model and follow any replacement.
 */
using Belrador.MVVM.Models.Base;
using Prism.Mvvm;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    public abstract class CollectionViewModelBase<TModel, TCollection, TItem> : IOViewModelBase<TModel>

        where TModel : CollectionModelBase<TCollection, TItem>, new()

        where TCollection : CollectionBase<TItem>, new()

        where TItem : CollectionItemBase, new()
    {
        /// <summary>
        /// Field initializers run before this body, so _Model is the new TModel here and gets the
        /// same subscriptions the setter would add.
        /// </summary>
        public CollectionViewModelBase()
        {
            if (_Model != null)
            {
                if (_Model.Collection != null)
                {
                    _Model.Collection.CollectionItemPropertyChanged += Collection_CollectionItemPropertyChanged;
                    _Model.Collection.CollectionChanged += Collection_CollectionChanged;
                }

                _Model.PropertyChanged += Model_PropertyChanged;
            }
        }

        #region Backings
        
        /// <summary>
        /// The initial model is assigned to the field directly, bypassing the setter; its events
        /// are subscribed in the constructor.
        /// </summary>
        private TModel _Model = new TModel();

        #endregion Backings

        #region Properties

        /// <summary>
        /// Reads through Model on each access; when Model has been set to null, this and
        /// CollectionView throw NullReferenceException.
        /// </summary>
        public TCollection Collection { get { return Model.Collection; } }

        public System.ComponentModel.ICollectionView CollectionView { get { return Model.CollectionView; } }

        protected override TModel Model
        {
            get
            {
                return _Model;
            }

            set
            {
                // dispose 
                if(_Model != null)
                {
                    // The old model's handlers are removed before it is disposed, so nothing it
                    // raises during disposal reaches the hooks.
                    if (_Model.Collection != null)
                    {
                        _Model.Collection.CollectionChanged -= Collection_CollectionChanged;
                        _Model.Collection.CollectionItemPropertyChanged -= Collection_CollectionItemPropertyChanged;
                    }

                    _Model.PropertyChanged -= Model_PropertyChanged;
                    _Model.Dispose();

                    _Model = default(TModel);
                }

                _Model = value;

                // A null value leaves no model and no subscriptions; a model without a Collection
                // still forwards its own PropertyChanged.
                if (_Model != null)
                {
                    if(_Model.Collection != null)
                    {
                        _Model.Collection.CollectionItemPropertyChanged += Collection_CollectionItemPropertyChanged;
                        _Model.Collection.CollectionChanged += Collection_CollectionChanged;
                    }
                    
                    _Model.PropertyChanged += Model_PropertyChanged;
                }
            }
        }

        #endregion Properties

        #region Event Handlers

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChanged(sender, e);
        }

        private void Collection_CollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionItemPropertyChanged(sender, e);
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnModelPropertyChanged(sender, e);
        }

        #endregion Event Handlers
        #region Events

        /// <summary>
        /// The hooks receive the sender and arguments exactly as the collection or the model raised
        /// them.
        /// </summary>
        protected abstract void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

        protected abstract void OnCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e);

        protected abstract void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e);

        #endregion Events
    }
}
