/*
 * This is the shared base of the 6 L tray steps. It fixes StepBase to the tray ProcessParameters
 * type and passes its arguments on unchanged.
 */
using Brivabex.Modules.SixLTray.Process.Parameters;
using Brivabex.Models.Core.Base;
using Brivabex.Infrastructure.Models.Steps.Base;

namespace Brivabex.Modules.SixLTray.Process.Steps.Base
{
    /// <summary>
    /// The Base for Gas Process Model
    /// </summary>
    internal abstract class SixLTrayModelBase : StepBase<ProcessParameters>
    {
        #region Public Constructors

        public SixLTrayModelBase(CoreBase core, ProcessParameters parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
        }

        #endregion Public Constructors
    }
}
