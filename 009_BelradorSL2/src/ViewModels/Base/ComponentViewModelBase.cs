/*
 * Tracks one named value published through TEvent. The base constructor gets the aggregator, and
 * OnChangeCallBack copies the event value into Value only when the event's PropertyName equals
 * Name, which raises change notification through SetProperty. The board number is stored but not
 * compared here, so a matching name from any board updates Value.
 */
using System;

using Prism.Events;

using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events.Base;

namespace Belrador.SL2.ViewModels.Base
{
    public class ComponentViewModelBase<TEvent, TEventArgs, TValue> : SubViewModelBase<TEvent, TEventArgs>
        where TEvent: PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        #region VARIABLES
        private TValue _Value;
        #endregion

        #region CONSTRUCTORS
        public ComponentViewModelBase(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
            : base(eventAggregator, true)
        {
            Key = key;
            Name = name;
            BoardNumber = boardNumber;
        }
        #endregion

        #region PROPERTIES
        public byte BoardNumber { get; private set; }
        public string Key { get; private set; }
        public string Name { get; private set; }
      
        /// <summary>
        /// Only the change callback can set this, so derived classes read it but cannot write it.
        /// </summary>
        protected TValue Value
        {
            get { return _Value; }
            private set { SetProperty(ref _Value, value, nameof(Value)); }
        }
        #endregion

        #region SUBSCRIPTION
        protected override void OnChangeCallBack(TEventArgs e)
        {
            if (Name == e.PropertyName)
                Value = e.Value;
        }
      
        #endregion

    }
}
