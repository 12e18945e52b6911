/*
 * Declares the Prism pub-sub event that announces a change of current method. Its payload carries
 * the new value as a string, plus a filter string that subscribers compare with their own.
 */
namespace Belrador.Common.Modules.Method.Events
{
    using Belrador.MVVM.Events;
    using Prism.Events;
    using System.Runtime.CompilerServices;

    public class CurrentMethodChangedEvent : PubSubEvent<CurrentMethodChangedEventArgs>
    {
        #region Constructors

        public CurrentMethodChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class CurrentMethodChangedEventArgs : GenericChangedEventArgs<string, string>
    {
        #region Constructors

        public CurrentMethodChangedEventArgs()
        {
        }

        /// <summary>
        /// When the caller omits propertyName, the compiler fills it with the calling member's
        /// name.
        /// </summary>
        public CurrentMethodChangedEventArgs(string value, string filter, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, filter, propertyName, sender)
        {
        }

        #endregion Constructors
    }
}
