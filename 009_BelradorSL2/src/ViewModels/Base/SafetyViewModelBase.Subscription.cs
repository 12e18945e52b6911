namespace Belrador.SL2.ViewModels.Base
{
    public abstract partial class SafetyViewModelBase
    {
        #region SUBSCRIPTION

        /// <summary>
        /// The base subscribes OnChangeCallBack to SafetyEvent as it is built; this subscribes only
        /// where it did not.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (SubscriptionToken == null)
                SubscribeToEventAggregator();
        }

        /// <summary>
        /// Dispose stops before the base's own Dispose reaches its unsubscribe, so the
        /// subscription is dropped here.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            UnsubscribeFromEventAggregator();
        }

        #endregion
    }
}
