/*
 * Event arguments pairing a button's selection value with its Guid, which subscribers compare
 * against their own id. Both constructors pass straight through to GenericChangedEventArgs.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using System;
    using Belrador.MVVM.Events;

    public sealed class NavButtonIsSelectedEventArgs : GenericChangedEventArgs<bool, Guid>
    {
        public NavButtonIsSelectedEventArgs()
        {
        }

        public NavButtonIsSelectedEventArgs(
            bool value,
            Guid uniqueId,
            string propertyName = null,
            object sender = null)
            : base(
                   value,
                   uniqueId,
                   propertyName,
                   sender)
        {
        }
    }
}
