using System.ComponentModel;
using Prism.Events;
using System;
using Belrador.MVVM.Models;
using Belrador.MVVM.Commands;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// File view model whose publisher rebroadcasts model changes; every change marks the file as
    /// needing saving.
    /// </summary>
    public abstract class BelradorFileViewModelBase<TModel, TPublisher> :
    BelradorFileViewModelBase<TModel>

        where TModel : class, INotifyPropertyChanged, new()

        where TPublisher : IDataModelPublisher<TModel>,
        INotifyPropertyChanged, IDisposable, new()
    {
        #region Constructors

        /// <summary>
        /// The publisher exists from construction, so the publisher calls here assume it is not
        /// null.
        /// </summary>
        public BelradorFileViewModelBase() { SubscribeToPublisherPropertyChanged(); }
        public BelradorFileViewModelBase(IEventAggregator eventAggregator) : this()
        { SetPublisherEventAggregator(eventAggregator); }

        #endregion Constructors

        #region Methods

        #region Data Model Publish
        /// <summary>
        /// Is called when a data model is loaded to set up the communication with the associated loader
        /// to start publishing the contained data.
        /// </summary>
        /// <param name="dataModel"></param>
        public void StartPublishing(TModel dataModel)
        { _Publisher.StartPublishing(dataModel); }

        /// <summary>
        /// Is called when the ViewModel is disposed to stop the communication with the publisher.
        /// </summary>
        public void StopPublishing() { _Publisher.StopPublishing(); }

        /// <summary>
        /// Is called to toggle property changed events processed by the publisher so that the
        /// property changed events are no longer automatically re-broadcast.
        /// </summary>
        protected void DisableOnPropertyChangedRebroadcast() 
        { _Publisher.DisableOnPropertyChangedRebroadcast(); }

        /// <summary>
        /// Is called to toggle property changed events processed by the publisher so that the
        /// property changed events are automatically re-broadcast.
        /// </summary>
        protected void EnableOnPropertyChangedRebroadcast() 
        { _Publisher.EnableOnPropertyChangedRebroadcast(); }

        /// <summary>
        /// Is called to instruct the publisher to re-broadcast its model entirely - all of the data items
        /// should be re-sent.
        /// </summary>
        protected void RepublishAll() { _Publisher.RepublishAll(); }

        /// <summary>
        /// Sets the model of the view model and stops publishing the old model's related events
        /// and sets the view model's publisher to publish the new models events.
        /// </summary>
        /// <param name="model">The model to set the underlying model of the view model to.</param>
        protected override void SetModel(TModel model)
        {
            // Stop publishing the old model
            StopPublishing();

            // Set the model
            base.SetModel(model);

            // Start publishing the new model..
            StartPublishing(model);
        }

        /// <summary>
        /// Sets the event aggregator of the publisher that may be
        /// internally generated per the default below...
        /// </summary>
        /// <param name="eventAggregator"></param>
        protected void SetPublisherEventAggregator(IEventAggregator eventAggregator)
        { _Publisher.SetEventAggregator(eventAggregator); }
        #endregion Data Model Publish
        #endregion Methods

        #region Properties

        #region Backings

        private TPublisher _Publisher = new TPublisher();
        private bool _Disposed;

        #endregion Backings

        #endregion Properties

        #region Event Handlers

        #region Model Changed
        /// <summary>
        /// Any property change from the publisher, including one from republishing, marks the work
        /// as unsaved.
        /// </summary>
        private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An event has been brought forth so the model needs saving 
            // unless it's a first time save and so requires forced 
            // initial save anyways.
            RequireSave = true;

            // Reset the file saved at to empty so the file
            // is marked as not saved since changes have been
            // made...
            ResetFileSavedAt();

            // Inform listeners that a change has occurred...
            RaisePropertyChanged(e.PropertyName);
        }

        private void SubscribeToPublisherPropertyChanged()
        { _Publisher.PropertyChanged += Publisher_PropertyChanged; } // Occurs once at the ViewModels creation
        
        /// <summary>
        /// The null check allows this to run even when the publisher was never set up.
        /// </summary>
        private void UnsubscribeFromPublisherPropertyChanged()
        { if (_Publisher != null) _Publisher.PropertyChanged -= Publisher_PropertyChanged; } // Occurs only on disposal of the ViewModel
        #endregion Model Changed


        #endregion Event Handlers

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromPublisherPropertyChanged();

                    // The view model owns the publisher and disposes it; publishing is not stopped
                    // first.
                    if (_Publisher != null)
                        _Publisher.Dispose();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion IDisposable
    }
}
