namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Positions of a sixteen-port rotary valve; the value of One to Sixteen is the position
    /// number.
    /// </summary>
    public enum CommonValvePosition
    {
        Unknown = -1,
        HomePosition = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9,
        Ten = 10,
        Eleven = 11,
        Twelve = 12,
        Thirteen = 13,
        Fourteen = 14,
        Fifteen = 15,
        Sixteen = 16
    }
}
