/*
 * Keeps the currently selected method type and broadcasts each change to it. Setting
 * CurrentSelectedMethod stores the value through SetProperty, then passes it to the base's
 * RaiseOnPropertyChanged and to a HideBehaviorUnfilteredPublisher keyed by the property name.
 * Refresh re-sends the stored value through the same two paths without changing it. A model built
 * by the parameterless constructor has no publisher until SetEventAggregatorAfterDeserialization
 * supplies an aggregator.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Modules.HideBehavior.Unfiltered;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Brivabex.Infrastructure.Events;
using Prism.Events;

namespace Brivabex.Modules.Methods.Models
{
    public class MasterMethodModel : GenericPubBindableBase<MethodTypeChangedEvent, MethodTypeChangedEventArgs, MethodTypes>, IRefreshable
    {
        private HideBehaviorUnfilteredPublisher<MethodTypes> _SelectedMethodHideBehaviorPublisher;

        /// <summary>
        /// Passes a null aggregator and creates no publisher, so the assignment below reaches no
        /// hide publisher.
        /// </summary>
        public MasterMethodModel() : base(null)
        {
            CurrentSelectedMethod = MethodTypes.CTD;
        }


        internal MasterMethodModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // The publisher is created before the assignment below, so it already exists if that
            // assignment counts as a change.
            _SelectedMethodHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<MethodTypes>(eventAggregator, nameof(CurrentSelectedMethod));

            CurrentSelectedMethod = MethodTypes.CTD;
        }


        private MethodTypes _CurrentSelectedMethod;
        public MethodTypes CurrentSelectedMethod
        {
            get { return _CurrentSelectedMethod; }
            set
            {
                // Only a real change publishes, and assigning the current value again does
                // nothing, so Refresh is the way to re-send an unchanged value.
                if (SetProperty(ref _CurrentSelectedMethod, value, nameof(CurrentSelectedMethod)))
                {
                    RaiseOnPropertyChanged(value, nameof(CurrentSelectedMethod));
                    PublishMethodTypeHideItems();
                }
            }
        }   

        #region IRefreshable Implementation
        public void Refresh()
        {
            RaiseOnPropertyChanged(_CurrentSelectedMethod, nameof(CurrentSelectedMethod));
            PublishMethodTypeHideItems();     
        }
        #endregion

        internal void SetEventAggregatorAfterDeserialization(IEventAggregator eventAggregator)
        {
            SetEventAggregator(eventAggregator);
            _SelectedMethodHideBehaviorPublisher = new HideBehaviorUnfilteredPublisher<MethodTypes>(eventAggregator, nameof(CurrentSelectedMethod));
        }


        private void PublishMethodTypeHideItems()
        {
            _SelectedMethodHideBehaviorPublisher?.SetValue(CurrentSelectedMethod); 
        }
    }
}
