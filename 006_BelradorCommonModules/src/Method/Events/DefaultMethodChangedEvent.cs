/*
 * Declares the Prism pub-sub event that announces a change of default method. Its payload carries
 * the new value as a string, plus a filter string that subscribers compare with their own.
 */
namespace Belrador.Common.Modules.Method.Events
{
    using Belrador.MVVM.Events;
    using Prism.Events;
    using System.Runtime.CompilerServices;

    public class DefaultMethodChangedEvent : PubSubEvent<DefaultMethodChangedEventArgs>
    {
        #region Constructors

        public DefaultMethodChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class DefaultMethodChangedEventArgs : GenericChangedEventArgs<string, string>
    {
        #region Constructors

        public DefaultMethodChangedEventArgs()
        {
        }

        /// <summary>
        /// When the caller omits propertyName, the compiler fills it with the calling member's
        /// name.
        /// </summary>
        public DefaultMethodChangedEventArgs(string value, string filter, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, filter, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
