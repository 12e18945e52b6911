/*
 * Start, skip, stop and continue commands for a process, all BelradorCommand instances, along with
 * a busy flag.
 */
namespace Belrador.Common.Modules.Process.Commands
{
    using Belrador.MVVM.Commands;

    public interface IProcessCommands
    {
        BelradorCommand StartCommand { get; }

        BelradorCommand SkipCommand { get; }
        
        BelradorCommand StopCommand { get; }
        
        BelradorCommand ContinueCommand { get; }

        bool IsBusy { get; }
    }
}
