/*
 * Publishes NavButtonIsSelectedEvent for one button through the generic publisher base.
 * NavButtonBase and LeftNavButtonBase each own one and call RaiseIsSelected when their selection
 * changes or they refresh.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using System;
    using System.Runtime.CompilerServices;
    using Belrador.MVVM.Models.Base;
    using Prism.Events;

    internal sealed class NavButtonIsSelectedPublisher : GenericPubBindableBase<NavButtonIsSelectedEvent,
        NavButtonIsSelectedEventArgs, bool, Guid>
    {
        private Guid _UniqueId;

        internal NavButtonIsSelectedPublisher(
            IEventAggregator eventAggregator,
            Guid uniqueId)
            : base(eventAggregator)
        {
            _UniqueId = uniqueId;
        }

        internal void RaiseIsSelected(bool value)
        {
            RaiseOnPropertyChanged(
                                   value);
        }

        /// <summary>
        /// The filter argument is ignored and _UniqueId is used instead, so every event this
        /// instance creates carries its own button's id, whatever the caller passed.
        /// </summary>
        protected override NavButtonIsSelectedEventArgs CreateEventArgs(
            bool value,
            Guid filter,
            [CallerMemberName] string propertyName = null,
            object sender = null)
        {
            return new NavButtonIsSelectedEventArgs(
                                                    value,
                                                    _UniqueId,
                                                    propertyName,
                                                    sender);
        }
    }
}
