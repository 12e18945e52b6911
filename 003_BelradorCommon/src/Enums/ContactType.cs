namespace Belrador.Common.Enums
{
    /// <summary> Information about a sense contact. </summary>
    public enum ContactType
    {
        /// <summary>
        /// Open is 0, the default value of the enum.
        /// </summary>
        Open,
        Closed
    }
}
