/*
 * Keeps a lock-guarded registry of processes by group name. When a registered process raises
 * IsGroupBusyChanged, the enforcer checks whether any member of that group is busy. If one is, it
 * disables every member's start command; otherwise it enables them all. Adding a process
 * subscribes to its event, and removing it unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Process
{
	public static class ProcessGroupIsBusyEnforcer
	{
		private static readonly object _Lock = new object();

		private static readonly Dictionary<string, List<ProcessBase>> _ProcessGroupsByGroupName =
			new Dictionary<string, List<ProcessBase>>();

		public static void AddProcessToGroup(ProcessBase process)
		{
			if (process == null) return;

			lock (_Lock)
			{
				// Group lists are created on first use. A process that is already listed is
				// skipped, so its handler is attached only once.
				if (!_ProcessGroupsByGroupName.ContainsKey(process.ProcessGroup))
					_ProcessGroupsByGroupName.Add(process.ProcessGroup, new List<ProcessBase>());

				if (!_ProcessGroupsByGroupName[process.ProcessGroup].Contains(process))
				{
					process.IsGroupBusyChanged += Process_IsGroupBusyChanged;
					_ProcessGroupsByGroupName[process.ProcessGroup].Add(process);
				}
			}
		}

		private static void Process_IsGroupBusyChanged(object sender, string e)
		{
			EnforceGroupIsBusy(e);
		}

		private static void EnforceGroupIsBusy(string groupName)
		{
			// Blank group names are ignored.
			if (string.IsNullOrWhiteSpace(groupName)) return;

			// Busy is computed before taking the lock because GetIsGroupBusy takes it too. For
			// example, if A is busy and B is idle, both start commands are disabled, A's included.
			var isGroupBusy = GetIsGroupBusy(groupName);

			lock (_Lock)
			{
				if (_ProcessGroupsByGroupName.ContainsKey(groupName))
				{
					var processes = _ProcessGroupsByGroupName[groupName];

					if (isGroupBusy)
					{
						processes.ForEach(q => q.DisableStartCommand());
					}
					else
					{
						processes.ForEach(q => q.EnableStartCommand());
					}
				}
			}
		}

		public static bool GetIsGroupBusy(string groupName)
		{
			if (string.IsNullOrWhiteSpace(groupName)) return false;

			lock (_Lock)
			{
				if (_ProcessGroupsByGroupName.ContainsKey(groupName))
				{
					// An unknown group reports not busy.
					return _ProcessGroupsByGroupName[groupName].Any(q => q.IsBusy);
				}
				else
					return false;
			}
		}

		public static void RemoveProcessFromGroup(ProcessBase process)
		{
			if (process == null) return;

			lock (_Lock)
			{
				if (_ProcessGroupsByGroupName.ContainsKey(process.ProcessGroup))
				{
					if (_ProcessGroupsByGroupName[process.ProcessGroup].Contains(process))
					{
						// The handler is detached only for a process that is listed, which matches
						// how AddProcessToGroup attaches it.
						process.IsGroupBusyChanged -= Process_IsGroupBusyChanged;
						_ProcessGroupsByGroupName[process.ProcessGroup].Remove(process);
					}
				}
			}
		}
	}
}
