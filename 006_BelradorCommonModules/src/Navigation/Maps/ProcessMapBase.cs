using System;
using System.Linq;
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Process.Commands;

namespace Belrador.Common.Modules.Navigation.Maps
{
    // Usage:  The focus here is to house Process type instances.
    // Create a class that derives from this one.  Name it ProcessMap.
    // Define an enum that encompasses all of the Processes.
    // Build the map in that class constructor.
    // Build any additional getters.
    // Interface execution with the enum's underlying type.
    public abstract class ProcessMapBase<TProcessType> : GenericMapBase<TProcessType, IProcessCommands>
    {
        #region Constructors

        public ProcessMapBase()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Looks up the process by key. If the stored instance is not a TProcess, the result is
        /// null, not an exception.
        /// </summary>
        public TProcess GetProcess<TProcess>(TProcessType process) where TProcess : class, IProcessCommands
        {
            // An unmapped key throws InvalidOperationException instead of returning null.
            if(ContainsKey(process))
                return this[process] as TProcess;
            else
                throw new InvalidOperationException("That process does not exist or is not yet mapped");
        }

        /// <summary>
        /// Returns the first mapped process assignable to TProcess. When several match, which one
        /// comes back depends on the enumeration order of Values.
        /// </summary>
        public TProcess GetProcess<TProcess>() where TProcess : class, IProcessCommands
        {
            // Any followed by First scans Values up to twice. A miss throws instead of returning
            // null.
            if(Values.Any(q => q is TProcess))
                return Values.First(q => q is TProcess) as TProcess;
            else
                throw new InvalidOperationException($"The process type {typeof(TProcess).Name} does not exist or is not yet mapped");
        }

        #endregion Methods
    }
}
