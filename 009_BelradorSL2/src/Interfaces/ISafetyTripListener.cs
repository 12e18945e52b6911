namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A safety trip source that also tells when it trips.
    /// </summary>
    internal interface ISafetyTripListener : ISafetyTripInfo, INotifySafetyTripped
    {
    }
}
