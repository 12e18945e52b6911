/*
 * Keeps a process-wide registry of ProcessBase instances grouped by their Name. Callers can ask
 * whether any registered process is busy, whether any with a given name is busy, or whether any
 * with a given name and ProcessGroup is busy. Every read and write of the shared dictionary
 * happens inside one lock, so registration and busy checks from different threads do not
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Process
{
    public static class BelradorProcessAggregator
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<string, List<ProcessBase>> _ProcessGroupsByName = new Dictionary<string, List<ProcessBase>>();

        public static void AddProcessToGroup(ProcessBase process)
        {
            if (process == null) return;
            lock (_Lock)
            {
                // Creates the list for a new name on first use; adding the same instance twice
                // still leaves one entry.
                if (!_ProcessGroupsByName.ContainsKey(process.Name)) _ProcessGroupsByName.Add(process.Name, new List<ProcessBase>());
                if (!_ProcessGroupsByName[process.Name].Contains(process))
                {
                    _ProcessGroupsByName[process.Name].Add(process);
                }
            }
        }

        public static bool GetIsAnyProcessBusy()
        {
            lock (_Lock)
            {
                // SelectMany is lazy; the Any below enumerates it while the lock is still held.
                var list = _ProcessGroupsByName.SelectMany(q => q.Value);
                return list?.Any(q => q.IsBusy) ?? false;
            }
        }

        public static bool GetIsAnyProcessBusy(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return false;
            lock (_Lock)
            {
                if (_ProcessGroupsByName.ContainsKey(name))
                {
                    return _ProcessGroupsByName[name].Any(q => q.IsBusy);
                }
            }
            return false;
        }

        public static bool GetIsAnyProcessBusy(string name, string processGroup)
        {
            if (string.IsNullOrWhiteSpace(name)) return false;
            if (string.IsNullOrWhiteSpace(processGroup)) return false;
            lock (_Lock)
            {
                if (_ProcessGroupsByName.ContainsKey(name))
                {
                    // ProcessGroup narrows the name's list: with processes named "Export" in
                    // groups "A" and "B", and only the "B" one busy, ("Export", "A") returns
                    // false.
                    return _ProcessGroupsByName[name]?.Where(q => q.ProcessGroup == processGroup).Any(q => q.IsBusy) ?? false;
                }
            }
            return false;
        }

        public static void RemoveProcessFromGroup(ProcessBase process)
        {
            if (process == null) return;
            lock (_Lock)
            {
                // The name's key stays after its last process is removed; the empty list then
                // makes the busy checks for that name return false.
                if (_ProcessGroupsByName.ContainsKey(process.Name))
                {
                    if (_ProcessGroupsByName[process.Name].Contains(process))
                    {
                        _ProcessGroupsByName[process.Name].Remove(process);
                    }
                }
            }
        }
    }
}
