/*
 * Extends ComponentValue with a DisplayName companion and an IsVirtualComponent flag for board
 * components. The constraints require TEvent to be a Prism PubSubEvent of TEventArgs and
 * TEventArgs to be a GenericChangedEventArgs of TValue, both with parameterless constructors.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.MVVM.Events;

namespace Belrador.SL2.Models
{
    #pragma warning disable 693

    [System.Diagnostics.DebuggerStepThrough]
    internal class UnicardComponent<TEvent, TEventArgs, TValue> : ComponentValue<TEvent, TEventArgs, TValue>, IUnicardComponent, IVirtualUnicardComponent
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        #region Constructor

        public UnicardComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
            // The companion gets the same board, key and name, so it starts out holding the
            // component's name.
            DisplayName = new DisplayName(eventAggregator, boardNumber, key, name);
        }
        #endregion        

        #region Properties
        public virtual IComponentSetValue<string> DisplayName { get; }

        // This is a setable value but is hidden from UI crud classes using IUnicardComponents.
        // Instead this op is available using the IVirtualUnicardComponents and IVirtualUnicardComponents Interfaces
        public bool IsVirtualComponent { get; private set; }
        #endregion

        #region IVirtualUnicardComponent Methods
        /// <summary>
        /// This method is protected and the property setter is private, so only subclasses can
        /// change the flag; AnalogIn sets it from its constructor.
        /// </summary>
        protected void SetIsVirtualComponent(bool value)
        {
            IsVirtualComponent = value;
        }
        #endregion
     }
    #pragma warning restore 693
 }
