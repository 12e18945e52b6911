/*
 * Declares a Prism pub-sub event that reports a newly created default method, with an object
 * payload and no filter.
 */
namespace Belrador.Common.Modules.Method.Events
{
    using Belrador.MVVM.Events;
    using Prism.Events;

    public class NewDefaultMethodCreatedEvent : PubSubEvent<NewDefaultMethodCreatedEventArgs>
    {
        #region Constructors

        public NewDefaultMethodCreatedEvent()
        {
        }

        #endregion Constructors
    }

    public class NewDefaultMethodCreatedEventArgs : GenericChangedEventArgs<object>
    {
        #region Constructors

        public NewDefaultMethodCreatedEventArgs()
        {
        }

        /// <summary>
        /// propertyName is not a caller-member-name parameter here, so it stays null unless it is
        /// passed.
        /// </summary>
        public NewDefaultMethodCreatedEventArgs(object methodType, string propertyName = null)
            : base(methodType, propertyName)
        {
        }

        #endregion Constructors
    }
}
