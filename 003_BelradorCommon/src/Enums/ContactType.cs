namespace Belrador.Common.Enums
{
    /// <summary> Information about a sense contact. </summary>
    public enum ContactType
    {
        /// <summary>
        /// Open is 0, the default value of the enum.
        /// </summary>
        Open,
        Closed,
        NormallyOpen = Open,
        NormallyClosed = Closed,
        /// <summary>
        /// A GC 6890 or 7890 ready contact; GCTypeConverter gives these GCs an open contact.
        /// </summary>
        Inversed = Open,
        Normal = Closed
    }
}
