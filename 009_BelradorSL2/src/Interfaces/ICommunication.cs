namespace Belrador.SL2.Interfaces
{
    /// <summary>
    ///   Provides a mechanism for any module to... um... communicate.
    /// </summary>
    internal interface ICommunication
    {
        /// <summary>
        /// Gets a value indicating whether this instance is communicating.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is communicating; otherwise, <c>false</c>.
        /// </value>
        bool IsCommunicating { get; }
    }
}
