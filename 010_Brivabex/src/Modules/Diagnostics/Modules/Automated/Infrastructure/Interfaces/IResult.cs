/*
 * Carries one automated diagnostic outcome: which category was tested, whether it failed, passed
 * or warned, and a message.
 */
using Brivabex.Modules.Diagnostics.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Interfaces
{
    interface IResult
    {
        DiagnosticTypes DiagnosticType { get; }
        StatusTypes Status { get; }
        string Message { get; }
    }
}
