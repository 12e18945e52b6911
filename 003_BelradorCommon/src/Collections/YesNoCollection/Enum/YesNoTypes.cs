/*
 * Error is zero, so a default value is neither No nor Yes.
 */
namespace Belrador.Common.Collections.YesNoCollection.Enum
{
    public enum YesNoTypes
    {
        Error = 0,

        No,
        Yes
    };
}
