/*
 * Internal list of the three cryo stages used by the automated diagnostics.
 */
namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums
{
    enum CryoTypes
    {
        Cryo1, Cryo2, Cryo3
    }
}
