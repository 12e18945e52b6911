/*
 * When a new default method is announced on the Prism event aggregator, this view model reloads
 * the current method's default file, but only if the announced value is a TMethodType equal to the
 * current method's type. The subscription is made in the constructor, after the base constructor
 * has stored the aggregator. It is removed only by Dispose(true); the finalizer path just marks
 * the instance disposed. The reload itself is done by the current method's view model, and only
 * when that view model implements IDefaultFileViewModelBase.
 */
namespace Belrador.Common.Modules.Method.ViewModels
{
    using System;
    using System.Collections.Generic;
    using Belrador.Common.Modules.Method.Events;
    using Belrador.Common.Modules.Method.Item;
    using Belrador.MVVM.ViewModels.Base;
    using Prism.Events;

    public abstract class DatabaseMethodViewModelBase<TMethodType, TViewType>
        : MethodViewModelBase<TMethodType, TViewType>, IDisposable
    {
        private bool _Disposed;

        public DatabaseMethodViewModelBase(
            IEventAggregator eventAggregator,
            IEnumerable<IMethodItemParameters<TMethodType, TViewType>> itemParameters,
            string defaultFolder,
            string filter)
            : base(
                   eventAggregator,
                   itemParameters,
                   defaultFolder,
                   filter)
        {
            // If the base holds no aggregator, the null-conditional skips the subscription and the
            // callback never fires.
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            base.EventAggregator?.GetEvent<NewDefaultMethodCreatedEvent>()
                 .Subscribe(
                            OnNewDefaultMethodCreatedCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            base.EventAggregator?.GetEvent<NewDefaultMethodCreatedEvent>()
                 .Unsubscribe(
                              OnNewDefaultMethodCreatedCallBack);
        }

        private void OnNewDefaultMethodCreatedCallBack(NewDefaultMethodCreatedEventArgs obj)
        {
            // Announcements whose value is of another type are ignored, so instances with
            // different TMethodType can share the same event.
            if (obj.Value is TMethodType methodType)
            {
                if (CurrentMethod.MethodType.Equals(methodType))
                {
                    LoadDefaultFile();
                }
            }
        }

        private void LoadDefaultFile()
        {
            if (CurrentMethod.ViewModel is IDefaultFileViewModelBase fileViewModel)
            {
                fileViewModel.LoadDefaultFile();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _Disposed flag makes repeat calls no-ops. Unsubscribing happens only on the explicit
        /// path, because the finalizer passes false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed != true)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
        }

        ~DatabaseMethodViewModelBase()
        {
            Dispose(false);
        }
    }
}
