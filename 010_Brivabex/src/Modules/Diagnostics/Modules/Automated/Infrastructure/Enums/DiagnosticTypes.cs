/*
 * Internal categories of automated diagnostic checks; IResult carries one per result.
 */
namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums
{
    enum DiagnosticTypes
    {
        Cryo,
        Heaters,
        PressureSensors,
        RotaryValves,
        Valves
    }
}
