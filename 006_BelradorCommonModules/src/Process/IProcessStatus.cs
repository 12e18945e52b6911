/*
 * Read-only status text, error text and elapsed time of a process.
 */
namespace Belrador.Common.Modules.Process
{
    using System;

    public interface IProcessStatus
    {
        string Status { get; }

        string Error { get; }

        TimeSpan Elapsed { get; }
    }
}
