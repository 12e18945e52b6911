/*
 * Internal enum naming the two pressure sensors, reservoir and system.
 */
namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums
{
    enum PressureSensorTypes
    {
        Reservoir,
        System
    }
}
