/*
 * Internal list of the eight heater zones used by the automated diagnostics.
 */
namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums
{
    enum HeaterTypes
    {
        M1BulkHead,
        M2BulkHead,
        Mod1,
        Mod2,
        FrontRotary,
        BackRotary,
        GCTransferLine,
        SampleTransferLine
    }
}
