/*
 * Diagnostic outcome; Failed is 0 and is therefore the default value.
 */
namespace Brivabex.Modules.Diagnostics.Infrastructure.Enums
{
    public enum StatusTypes
    {
        Failed, Passed, Warning
    }
}
